/*
 * Groups a stage's coin and battery pickups, which are assigned in the inspector, and shows or
 * hides them together with itself. Counts are derived, not stored: an item counts as remaining
 * while its GameObject is active in the hierarchy, and collected is total minus remaining. Each
 * read scans the list again.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

#pragma warning disable 0649
public class CollectableItemsController : BaseMonoBehaviour
{
    // Dependency Injection
    public List<CollectableItemController> coinControllers;
    public List<CollectableItemController> batteryControllers;

    /// <summary>
    /// Example: 5 coins with 3 still active gives 5 - 3 = 2 collected. activeInHierarchy is also
    /// false under an inactive parent, so while the items' parent is inactive every item counts as
    /// collected.
    /// </summary>
    public int CollectedCoinsAmount => TotalCoinsAmount - RemainingCoinsAmount;

    public int RemainingCoinsAmount => coinControllers.Where(coinController => coinController.gameObject.activeInHierarchy).Count();

    public int TotalCoinsAmount => coinControllers.Count();

    public int CollectedBatteriesAmount => TotalBatteriesAmount - RemainingBatteriesAmount;

    public int RemainingBatteriesAmount => batteryControllers.Where(batteryController => batteryController.gameObject.activeInHierarchy).Count();

    public int TotalBatteriesAmount => batteryControllers.Count();

    public override void Show()
    {
        base.Show();

        coinControllers.ForEach(collectableItemController => collectableItemController.Show());
        batteryControllers.ForEach(collectableItemController => collectableItemController.Show());
    }

    public override void Hide()
    {
        base.Hide();

        coinControllers.ForEach(collectableItemController => collectableItemController.Hide());
        batteryControllers.ForEach(collectableItemController => collectableItemController.Hide());
    }
}
