/*
 * Holds the game's catalog split into prize, drone and in-app purchase lists, with lookups by id
 * and in-place replacement of a purchase item.
 */
using System;
using System.Collections.Generic;
using System.Linq;

[Serializable]
public class Catalog
{
    #region Properties

    public List<CatalogPrize> prizes = new List<CatalogPrize>();
    public List<CatalogItem> drones = new List<CatalogItem>();
    public List<CatalogIAPItem> iapItems = new List<CatalogIAPItem>();

    #endregion



    #region Getters and setters

    public bool IsEmpty => drones.Count == 0 && prizes.Count == 0;

    #endregion



    #region Public methods

    public CatalogPrize GetPrizeByID(string id)
    {
        return prizes.FirstOrDefault(prize => prize.id == id);
    }

    public CatalogItem GetDrone(DroneType droneType)
    {
        // Drones are matched by comparing the id with the enum name, so a drone id must spell the
        // DroneType member exactly.
        return drones.FirstOrDefault(drone => drone.id == droneType.ToString());
    }

    public CatalogItem GetIAPItemByID(string id)
    {
        return iapItems.FirstOrDefault(iapItem => iapItem.id == id);
    }

    public void SetIAPItem(CatalogIAPItem catalogIAPItem)
    {
        CatalogIAPItem currentItem = iapItems.FirstOrDefault(iapItem => iapItem.id == catalogIAPItem.id);
        // An item with the same id must already be present; otherwise IndexOf receives null,
        // returns -1 and the indexer throws.
        iapItems[iapItems.IndexOf(currentItem)] = catalogIAPItem;
    }

    #endregion
}
