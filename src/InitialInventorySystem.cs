/*
 * Gives an empty inventory its starter drone. Apply buys the Quadcopter item for 0 CO, then
 * reloads the full inventory and resolves with it.
 */
using RSG;

public class InitialInventorySystem
{
    public static bool CanApply(Inventory inventory)
    {
        return inventory.IsEmpty;
    }

    public static Promise<Inventory> Apply(Player player)
    {
        Promise<Inventory> promise = new Promise<Inventory>();

        InventoryService.PurchaseItem
        (
            DroneType.Quadcopter.ToString(),
            CurrencyCode.CO,
            0
        ).Then
        (
            item =>
            {
                // Returning the fetch chains it, so a failure there also reaches the Catch below.
                return InventoryService.GetInventory().Then
                (
                    (inventory) =>
                    {
                        promise.Resolve(inventory);
                    }
                );
            }
        ).Catch
        (
            (error) =>
            {
                promise.Reject(error);
            }
        );

        return promise;
    }
}
