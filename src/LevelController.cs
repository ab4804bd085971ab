/*
 * Central access point for the current level's drone and stage. The drone accessors index
 * dronesController.drones by the level's droneType cast to int, so the list order must match the
 * enum order. Init(Level) must run before those accessors are used. The stage controller is set
 * and cleared through the register methods.
 */
using UnityEngine;

public class LevelController : Singleton<LevelController>
{
    public DronesController dronesController;
    public BaseMonoBehaviour garageController;

    private StageController currentStageController;

    public Level level;

    public GameObject CurrentDrone
    {
        get
        {
            return dronesController.drones[(int)level.droneType];
        }
    }

    public DroneController CurrentDroneController
    {
        get
        {
            // GetComponent runs on every access, and the result isn't cached.
            return dronesController.drones[(int)level.droneType].GetComponent<DroneController>();
        }
    }

    public DroneData CurrentDroneData
    {
        get
        {
            return CurrentDroneController.droneData;
        }
    }

    public CollectableItemsController CurrentCollectableItemsController
    {
        get {
            // This throws a NullReferenceException while no stage controller is registered.
            return CurrentStageController.collectableItemsController;
        }
    }

    public StageController CurrentStageController
    {
        get
        {
            return currentStageController;
        }
    }

    public void Init()
    {
        dronesController.Init();
    }

    public void Init(Level level)
    {
        this.level = level;
    }

    public void ShowCurrentDrone()
    {
        dronesController.Show(level.droneType);
    }

    public void RegisterStageController(StageController stageController)
    {
        currentStageController = stageController;
    }

    public void UnRegisterStageController()
    {
        // After this call, CurrentStageController returns null until another stage registers.
        currentStageController = null;
    }
}
