/*
 * Runtime drone whose Init copies the type from its DroneData and maps each 0 to 20 stat through
 * the matching Config range, so data and Config.Init must both be set first.
 */
using System;

[Serializable]
public class Drone 
{
    #region Properties

  public DroneData data;
  public DroneType type;
  public float mass;
  public float horizontalAccelerationRatio;
  public float verticalAccelerationRatio;
  public float speedRatio;
  public float handlingRatio;

  #endregion

  #region Public methods

  public void Init()
  {
        type = data.type;
        mass = data.mass.MapFromRangeToDroneData(Config.droneMassRange);
        // The horizontal and vertical ratios both come from the single acceleration stat, mapped
        // through different ranges.
        horizontalAccelerationRatio = data.acceleration.MapFromRangeToDroneData(Config.droneHorizontalAccelerationRange);
        verticalAccelerationRatio = data.acceleration.MapFromRangeToDroneData(Config.droneVerticalAccelerationRange);
        speedRatio = data.speed.MapFromRangeToDroneData(Config.droneSpeedRange);
        handlingRatio = data.handling.MapFromRangeToDroneData(Config.droneHandlingRange);
  }

    #endregion
}
