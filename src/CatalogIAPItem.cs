/*
 * In-app purchase catalog entry that adds the coins it grants and a separate RM store price beside
 * the inherited CO price.
 */
using System;

[Serializable]
public class CatalogIAPItem : CatalogItem
{
    #region Properties

    public int bundledCoins;
    public Currency storePrice;

    #endregion



    #region Constructors

    public CatalogIAPItem(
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
        // Both prices start at zero; CatalogService overwrites price when the source item lists
        // virtual currency prices.
        this.price = new Currency(CurrencyCode.CO, 0);
        this.storePrice = new Currency(CurrencyCode.RM, 0);
    }

    #endregion
}
