/*
 * Prize catalog entry that adds the number of coins it bundles; CatalogService fills that count
 * from the source item's CO bundle and may set price afterwards.
 */
using System;

[Serializable]
public class CatalogPrize : CatalogItem
{
    #region Properties

    public int bundledCoins;

    #endregion



    #region Constructors

    public CatalogPrize(
        ItemType type, 
        string id, 
        string displayName, 
        string description,
        int bundledCoins
        ) : 
        base(
            type,
            id,
            displayName,
            description
        )
    {
        this.bundledCoins = bundledCoins;
    }

    #endregion
}
