/*
 * Wraps PlayFab inventory calls in promises and converts PlayFab item instances to the game's Item
 * and Inventory types. Each call turns a PlayFab error into a rejected promise carrying the error
 * message. GetInventory and PurchaseItem also catch conversion exceptions inside their success
 * callbacks and reject with them. PlayerService uses the conversion methods as well to build a
 * player from a combined-info payload.
 */
using System;
using System.Collections.Generic;
using RSG;
using PlayFab;
using PlayFab.ClientModels;

public static class InventoryService
{
    private const string INVENTORY_ERROR_MESSAGE = "There's been and error loading the player's inventory!";
    private const string CONSUME_ITEM_ERROR_MESSAGE = "There's been and error consuming this catalog item!";
    private const string PURCHASE_ITEM_ERROR_MESSAGE = "There's been and error purchasing this catalog item!";

    public static Promise<Inventory> GetInventory()
    {
        Promise<Inventory> promise = new Promise<Inventory>();

        var request = new GetUserInventoryRequest();
        PlayFabClientAPI.GetUserInventory(request,
            (result) =>
            {
                try
                {
                    Inventory inventory = InventoryFromPlayFabInventory(result.Inventory);
                    promise.Resolve(inventory);
                }
                catch (Exception ex)
                {
                    // An ItemClass that is not an ItemType name makes Enum.Parse throw, and that
                    // exception lands here as a rejection.
                    promise.Reject(ex);
                }
            },
            (error) => { promise.Reject(new Exception(error.ErrorMessage)); });

        return promise;
    }
    public static Promise ConsumeItem(string instanceID, int count = 1)
    {
        Promise promise = new Promise();

        var request = new ConsumeItemRequest
        {
            ItemInstanceId = instanceID,
            ConsumeCount = count
        };
        PlayFabClientAPI.ConsumeItem(request,
            (result) =>
            {
                if (result != null)
                {
                    promise.Resolve();
                }
                else
                {
                    promise.Reject(new Exception(CONSUME_ITEM_ERROR_MESSAGE));
                }
            },
            (error) => { promise.Reject(new Exception(error.ErrorMessage)); });

        return promise;
    }

    public static Promise<Item> PurchaseItem(string itemID, CurrencyCode currencyCode, int price)
    {
        Promise<Item> promise = new Promise<Item>();

        // The enum name is sent as the currency code, so CurrencyCode.CO sends "CO".
        var request = new PurchaseItemRequest
        {
            ItemId = itemID,
            Price = price,
            VirtualCurrency = currencyCode.ToString()
        };      
        PlayFabClientAPI.PurchaseItem(request,
            (result) =>
            {
                try
                {
                    // Only the first granted instance becomes the resolved Item.
                    Item item = ItemFromPlayFabItem(result.Items[0]);
                    promise.Resolve(item);
                }
                catch (Exception ex)
                {
                    promise.Reject(ex);
                }
            },
            (error) => { promise.Reject(new Exception(error.ErrorMessage)); });

        return promise;
    }

    public static Inventory InventoryFromPlayFabInventory(List<ItemInstance> playFabInventory)
    {
        Inventory inventory = new Inventory();

        foreach (var playFabItem in playFabInventory)
        {
            // Instances without an ItemClass are skipped, and classes other than Drone or Prize
            // fall through the switch without being stored.
            if (String.IsNullOrEmpty(playFabItem.ItemClass) == false)
            {
                Item item = ItemFromPlayFabItem(playFabItem);

                switch (item.type)
                {
                    case ItemType.Drone:
                        inventory.drones.Add(item);
                        break;
                    case ItemType.Prize:
                        inventory.prizes.Add(item);
                        break;
                }
            }
        }

        return inventory;
    }
    public static Item ItemFromPlayFabItem(ItemInstance playFabItem)
    {
        // An empty ItemClass maps to Undefined; any other value must match an ItemType name
        // exactly, or Enum.Parse throws.
        var type = String.IsNullOrEmpty(playFabItem.ItemClass) == true ? ItemType.Undefined : (ItemType)Enum.Parse(typeof(ItemType), playFabItem.ItemClass);
        // Instances without a remaining-uses value get a count of 1.
        var count = playFabItem.RemainingUses.HasValue ? playFabItem.RemainingUses.Value : 1;

        return new Item(playFabItem.ItemId, playFabItem.ItemInstanceId, type, playFabItem.DisplayName, count);        
    }
}
