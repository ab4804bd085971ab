/*
 * Static holder for runtime settings that Init copies from a ConfigData asset; Init must run
 * before Drone.Init and Play.Init read the drone stat ranges and rules.
 */
using UnityEngine;

public class Config 
{
    #region Static variables

    public static LaunchMode launchMode;
    public static TestLevelData testLevelData;
    public static SettingsData settingsData;
    public static string deviceID;
    
    public static string adSystemAppKey;
    public static RulesData rulesData;
    public static float[] droneMassRange;
    public static float[] droneHorizontalAccelerationRange;
    public static float[] droneVerticalAccelerationRange;
    public static float[] droneSpeedRange;
    public static float[] droneHandlingRange;

    #endregion



    #region Public methods

    public static void Init(ConfigData configData)
    {
        launchMode = configData.launchMode;
        testLevelData = configData.testLevelData;
        settingsData = configData.settingsData;
        // The device id comes from Unity's SystemInfo, not from the asset's deviceId field.
        deviceID = SystemInfo.deviceUniqueIdentifier;

        adSystemAppKey = configData.adSystemAppKey;
        rulesData = configData.rulesData;
        // The range arrays are shared by reference with the asset, so changing an element here
        // also changes the asset's array.
        droneMassRange = configData.droneMassRange;
        droneHorizontalAccelerationRange = configData.droneHorizontalAccelerationRange;
        droneVerticalAccelerationRange = configData.droneVerticalAccelerationRange;
        droneSpeedRange = configData.droneSpeedRange;
        droneHandlingRange = configData.droneHandlingRange;
    }

    #endregion
}
