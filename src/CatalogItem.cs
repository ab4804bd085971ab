/*
 * Base catalog entry with type, id, name, description and price; the constructor leaves price
 * null, so a caller or subclass must set it before it is read.
 */
using System;

[Serializable]
public class CatalogItem
{
    #region Properties

    public ItemType type;
    public string id;
    public string displayName;
    public string description;
    public Currency price;

    #endregion



    #region Constructors

    public CatalogItem(
        ItemType type, 
        string id, 
        string displayName, 
        string description
        )
    {
        this.type = type;
        this.displayName = displayName;
        this.id = id;
        this.description = description;
    }

    #endregion
}
