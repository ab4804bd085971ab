/*
 * Editor-created asset holding launch mode, test level and settings data, rule values and
 * two-value drone stat range arrays; Config.Init copies these into static fields at runtime.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "ConfigData", menuName = "ScriptableObject/Config", order = 1)]
public class ConfigData : ScriptableObject
{
    #region Editor variables

    [Header("Modes")]
    public LaunchMode launchMode;
    public TestLevelData testLevelData;
    public SettingsData settingsData;

    [Header("Game")]
    public string deviceId;
    public string adSystemAppKey = "YOUR_AD_SYSTEM_APP_KEY";

    [Header("Rules")] 
    public RulesData rulesData;

    [Header("Drone Stats Ranges")]
    public float[] droneMassRange = new float[] {8, 12};
    public float[] droneHorizontalAccelerationRange = new float[] {0.8f, 1.2f};
    public float[] droneVerticalAccelerationRange = new float[] {0.8f, 1.2f};
    public float[] droneSpeedRange = new float[] {0.8f, 1.2f};
    public float[] droneHandlingRange = new float[] {0.8f, 1.2f};
    #endregion
}
