/*
 * Fetches the game catalog from PlayFab and converts its items into local Catalog types, settling
 * a promise from each asynchronous callback. GetCatalog and GetCatalogItem both request the full
 * item list; the first sorts every item into a Catalog and the second picks one item by id.
 * Conversion parses ItemClass into ItemType and builds the matching subclass so that later casts
 * hold, and it reads coin amounts from the CO currency entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PlayFab;
using PlayFab.ClientModels;
using RSG;
using static System.Enum;
using PlayFabCatalogItem = PlayFab.ClientModels.CatalogItem;

public static class CatalogService 
{
  #region Error messages

  private const string CATALOG_ITEM_ERROR_MESSAGE = "There's been and error loading this game catalog item!";

  #endregion

  #region Public methods

  public static Promise<Catalog> GetCatalog()
  {
    var promise = new Promise<Catalog>();
    
    GetCatalogItemsRequest request = new GetCatalogItemsRequest
    {
    };

    PlayFabClientAPI.GetCatalogItems(request, OnSuccess, OnError);
   
    void OnSuccess(GetCatalogItemsResult result)
    {
      // Conversion errors, such as an ItemClass that names no ItemType, reject the promise instead
      // of escaping the callback.
      try
      {
        Catalog catalog = CatalogFromPlayFabCatalog(result.Catalog);

        promise.Resolve(catalog);
      }
      catch (Exception exception)
      {
        promise.Reject(exception);
      }
    }
    
    void OnError(PlayFabError error)
    {
      promise.Reject(new Exception(error.ErrorMessage));
    }
    
    return promise;
  }

  public static Promise<CatalogItem> GetCatalogItem(string id)
  {
    var promise = new Promise<CatalogItem>();
    
    GetCatalogItemsRequest request = new GetCatalogItemsRequest
    {
      
    };

    PlayFabClientAPI.GetCatalogItems(request, OnSuccess, OnError);
   
    void OnSuccess(GetCatalogItemsResult result)
    {
      PlayFabCatalogItem catalogItem = 
        result.Catalog.FirstOrDefault(item => item.ItemId == id);

      // The match uses the exact ItemId; when no item matches, the promise is rejected with the
      // fixed catalog error message.
      if (catalogItem != null)
      {
        promise.Resolve(CatalogItemFromPlayFabCatalogItem(catalogItem));  
      }
      else
      {
        promise.Reject(new Exception(CATALOG_ITEM_ERROR_MESSAGE));  
      }


    }
    
    void OnError(PlayFabError error)
    {
      promise.Reject(new Exception(error.ErrorMessage));
    }
    
    return promise;
  }

  public static Catalog CatalogFromPlayFabCatalog(List<PlayFabCatalogItem> catalogItems)
  {
    var catalog = new Catalog();
    catalogItems.ForEach(catalogItem =>
    {
      // Items with no ItemClass are skipped, and parsed types other than Drone, Prize and IAPItem
      // fall through the switch, so they never reach the catalog.
      if (!string.IsNullOrEmpty(catalogItem.ItemClass))
      {
        CatalogItem item = CatalogItemFromPlayFabCatalogItem(catalogItem);

        switch (item.type)
        {
          case ItemType.Drone:
            catalog.drones.Add(item);
            break;
          case ItemType.Prize:
            // The casts hold because CatalogItemFromPlayFabCatalogItem builds a CatalogPrize for
            // Prize and a CatalogIAPItem for IAPItem.
            catalog.prizes.Add((CatalogPrize) item);
            break;
          case ItemType.IAPItem:
            catalog.iapItems.Add((CatalogIAPItem) item);
            break;
        }
      }
    });
    return catalog;
  }
  
  public static CatalogItem CatalogItemFromPlayFabCatalogItem(PlayFabCatalogItem catalogItem)
  {
    // Enum.Parse is case-sensitive here and throws for a class name that matches no ItemType
    // member; an empty class maps to Other.
    ItemType type = string.IsNullOrEmpty(catalogItem.ItemClass)
          ? ItemType.Other
          : (ItemType) Parse(typeof(ItemType), catalogItem.ItemClass);

    CatalogItem catalogItemResult;

    switch (type)
    {
      case ItemType.IAPItem:
        catalogItemResult = new CatalogIAPItem(type, catalogItem.ItemId,
          catalogItem.DisplayName, catalogItem.Description, GetPrizeBundledCoins(catalogItem));
        break;
      case ItemType.Prize:
        catalogItemResult = new CatalogPrize(type, catalogItem.ItemId,
          catalogItem.DisplayName, catalogItem.Description, GetPrizeBundledCoins(catalogItem));
        break;
      default:
        catalogItemResult = new CatalogItem(type, catalogItem.ItemId,
          catalogItem.DisplayName, catalogItem.Description);
        break;
    }

    // Without virtual currency prices, a plain item or prize keeps a null price and a purchase
    // item keeps the zero CO price set by its constructor.
    if (catalogItem.VirtualCurrencyPrices != null)
    {
      catalogItemResult.price = GetItemPrice(catalogItem);
    }
    
    return catalogItemResult;
  }

  #endregion

  #region Private methods

  private static int GetPrizeBundledCoins(PlayFabCatalogItem catalogItem)
  {
    uint coins;
    // When the bundle has no CO entry, TryGetValue leaves coins at 0, so the item grants no coins.
    catalogItem.Bundle.BundledVirtualCurrencies.TryGetValue(CurrencyCode.CO.ToString(),
      out coins);
    
    return (int) coins;
  }

  private static Currency GetItemPrice(PlayFabCatalogItem catalogItem)
  {
    uint itemPriceInCoins;
    // Only the CO price is read, so an item priced only in other currencies gets a CO price of 0.
    catalogItem.VirtualCurrencyPrices.TryGetValue(CurrencyCode.CO.ToString(), out itemPriceInCoins);

    return new Currency(CurrencyCode.CO, (int)itemPriceInCoins);
  }

  #endregion
}
