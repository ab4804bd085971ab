/*
 * Inventory entry holding a catalog id, a per-instance id, type, name and a count.
 */
using System;

[Serializable]
public class Item
{
    #region Properties

    public string id;
    public string instanceID;
    public ItemType type;
    public string name;
    public int amount;

    #endregion



    #region Constructors

    public Item(
        string id,
        string instanceID,
        ItemType type,
        string name,
        int amount
        )
    {
        this.id = id;
        this.instanceID = instanceID;
        this.type = type;
        this.name = name;
        this.amount = amount;
    }

    #endregion



    #region Public methods

    public void DecreaseAmount(int amount = 1)
    {
        // No lower bound is applied, unlike Currency.DecreaseValue: an amount of 1 decreased by 2
        // becomes -1.
        this.amount -= amount;
    }

    #endregion
}
