/*
 * Spawns one drone per prefab under this transform and keeps drones and initialDronePoses in the
 * same order, so index i matches in both. ShowAll returns every drone to its spawn pose and
 * activates it. Show hides all drones and then activates only the one whose index equals the
 * DroneType's integer value, so the prefab order has to follow that enum.
 */
using System.Collections.Generic;
using UnityEngine;

#pragma warning disable 0649
public class DronesController : MonoBehaviour
{
    // Dependency injection
    public List<GameObject> dronePrefabs;
    public List<GameObject> drones;

    List<Pose> initialDronePoses = new List<Pose>();

    public void Init()
    {
        dronePrefabs.ForEach(prefab => {
            InstantiateDrone(prefab);
        });
    }

    public void ShowAll()
    {
        drones.ForEach(drone => {
            // IndexOf finds this drone's slot, which is also the slot of its recorded spawn pose.
            drone.transform.position = initialDronePoses[drones.IndexOf(drone)].position;
            drone.transform.rotation = Quaternion.Euler(initialDronePoses[drones.IndexOf(drone)].rotation);
            drone.SetActive(true);
        });
    }

    public void Show(DroneType droneType)
    {
        Hide();

        drones[(int)droneType].SetActive(true);
    }

    public void Hide()
    {
        drones.ForEach(drone => {
            drone.SetActive(false);
        });
    }

    void InstantiateDrone(GameObject prefab)
    {
        GameObject spawnedDrone = Instantiate(prefab, transform);

        drones.Add(spawnedDrone);
        initialDronePoses.Add(new Pose(spawnedDrone.transform.position, spawnedDrone.transform.rotation.eulerAngles));

        // The pose is recorded before Init runs, so it is the pose the drone has straight after
        // Instantiate.
        spawnedDrone.GetComponent<DroneController>().Init();
    }
}
