/*
 * Buys a real-money catalog item and consumes the granted instance. It then resolves with the
 * player's refreshed CO currency, and any failure along the chain rejects the returned promise.
 */
using RSG;

public class IAPItemPurchaseSystem
{
    public static Promise<Currency> Apply(CatalogItem iapItem)
    {
        Promise<Currency> promise = new Promise<Currency>();

        InventoryService.PurchaseItem(iapItem.id, iapItem.price.code, iapItem.price.value)
        .Then(item => InventoryService.ConsumeItem(item.instanceID))
        .Then(() => CurrencyService.GetCurrency(CurrencyCode.CO).Then(promise.Resolve).Catch(promise.Reject))
        .Catch(promise.Reject);

        return promise;
    }
}
