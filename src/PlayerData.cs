/*
 * Player flags and preferences with analytics and settings sub-objects; each constant holds a
 * string key that matches one field name with a capital first letter.
 */
using System;

[Serializable]
public class PlayerData
{
    #region Keys

    public const string HAS_ACCEPTED_PRIVACY = "HasAcceptedPrivacy";
    public const string NO_ADS_KEY = "NoAds";
    public const string ANALYTICS_DATA_KEY = "AnalyticsData";
    public const string SETTINGS_DATA_KEY = "SettingsData";

    #endregion

    #region Properties

    public bool hasAcceptedPrivacy = false;
    public bool noAds = false;
    public AnalyticsData analyticsData = new AnalyticsData();
    public SettingsData settingsData = new SettingsData();
    #endregion
}
