/*
 * Player-owned prizes and drones with lookups by id; each lookup returns null when nothing
 * matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;

[Serializable]
public class Inventory
{
    #region Properties

    public List<Item> prizes = new List<Item>();
    public List<Item> drones = new List<Item>();

    #endregion



    #region Getters and setters

    public bool IsEmpty => drones.Count == 0 && prizes.Count == 0;

    public bool HasPrizes => prizes.Count != 0;

    #endregion



    #region Public methods

    public Item GetPrizeById(string id)
    {
        return prizes.FirstOrDefault(prize => prize.id == id);
    }

    public Item GetDroneByType(DroneType droneType)
    {
        // Drone items are matched by an id equal to the DroneType name, in the same way as
        // Catalog.GetDrone.
        return drones.FirstOrDefault(drone => drone.id == droneType.ToString());
    }

    #endregion
}
