/*
 * Buys a catalog drone with CO currency at its listed price, and forwards the purchase result or
 * error through a new promise; CanApply checks that the player's coins cover the price.
 */
using RSG;

public class DroneUnlockSystem
{
    /// <summary>
    /// Replaced on each Apply call; each call returns the promise it created.
    /// </summary>
    private static Promise<Item> promise;

    public static bool CanApply(Player player, CatalogItem drone)
    {
        return player.coins.value >= drone.price.value;
    }

    public static Promise<Item> Apply(Player player, CatalogItem drone)
    {      
        promise = new Promise<Item>();

        InventoryService.PurchaseItem(drone.id, CurrencyCode.CO, drone.price.value)
        .Then
        (
            (item) => { promise.Resolve(item); }
        )
        .Catch
        (
            (ex) => { promise.Reject(ex); }
        );

        return promise;
    }
}
