/*
 * Reads and writes the player's PlayFab user data as a PlayerData object. It uses four keys:
 * HasAcceptedPrivacy and NoAds hold boolean strings, and AnalyticsData and SettingsData hold
 * JsonUtility JSON. GetPlayerData converts the fetched key map with
 * PlayerDataFromPlayFabPlayerData, which PlayerService also uses. SetPlayerData sends the map
 * built by PlayerDataToPlayFabPlayerData.
 */
using System;
using System.Collections.Generic;
using RSG;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;

public static class PlayerDataService
{
    private const string GET_PLAYER_DATA_ERROR_MESSAGE = "There's been and error getting player's data!";
    private const string SET_PLAYER_DATA_ERROR_MESSAGE = "There's been and error setting player's data!";

    public static Promise<PlayerData> GetPlayerData()
    {
        Promise<PlayerData> promise = new Promise<PlayerData>();

        var request = new GetUserDataRequest();      
        PlayFabClientAPI.GetUserData(request,
            (result) =>
            {
                // A player with no stored keys yet is rejected rather than given a default
                // PlayerData.
                if (result != null && result.Data.Count > 0)
                {
                    var playerData = PlayerDataFromPlayFabPlayerData(result.Data);
                    promise.Resolve(playerData);
                }
                else
                {
                    promise.Reject(new Exception(GET_PLAYER_DATA_ERROR_MESSAGE));
                }
            },
            (error) => { promise.Reject(new Exception(error.ErrorMessage)); } );

        return promise;
    }

    public static Promise SetPlayerData(PlayerData playerData)
    {
        Promise promise = new Promise();

        var request = new UpdateUserDataRequest
        {
            Data = PlayerDataToPlayFabPlayerData(playerData)
        };
        PlayFabClientAPI.UpdateUserData(request,
            (result) =>
            {
                if (result != null)
                {
                    promise.Resolve();
                }
                else
                {
                    promise.Reject(new Exception(SET_PLAYER_DATA_ERROR_MESSAGE));
                }
            },
                (error) => { promise.Reject(new Exception(error.ErrorMessage)); } );

        return promise;
    }

    public static Dictionary<string, string> PlayerDataToPlayFabPlayerData(PlayerData playerData)
    {
        var data = new Dictionary<string, string>();
        // bool.ToString writes "True" or "False", which Convert.ToBoolean reads back when loading.
        data.Add("HasAcceptedPrivacy", playerData.hasAcceptedPrivacy.ToString());
        data.Add("NoAds", playerData.noAds.ToString());
        // These key names must match the reads below, where nameof(AnalyticsData) yields the same
        // "AnalyticsData" string.
        data.Add("AnalyticsData", JsonUtility.ToJson(playerData.analyticsData));
        data.Add("SettingsData", JsonUtility.ToJson(playerData.settingsData));

        return data;
    }
    public static PlayerData PlayerDataFromPlayFabPlayerData(Dictionary<string, UserDataRecord> resultData)
    {
        // Each key is optional: a missing key leaves the matching PlayerData field at its default.
        var playerData = new PlayerData();

        UserDataRecord hasAcceptedPrivacyRecord;
        resultData.TryGetValue("HasAcceptedPrivacy", out hasAcceptedPrivacyRecord);
        if (hasAcceptedPrivacyRecord != null)
        {
            // Convert.ToBoolean accepts "true" or "false" in any letter case and throws
            // FormatException on other text.
            playerData.hasAcceptedPrivacy = Convert.ToBoolean(hasAcceptedPrivacyRecord.Value.ToString());
        }

        UserDataRecord noAdsDataRecord;
        resultData.TryGetValue("NoAds", out noAdsDataRecord);
        if (noAdsDataRecord != null)
        {
            playerData.noAds = Convert.ToBoolean(noAdsDataRecord.Value.ToString());
        }

        UserDataRecord analyticsDataRecord;
        resultData.TryGetValue(nameof(AnalyticsData), out analyticsDataRecord);
        if (analyticsDataRecord != null)
        {
            playerData.analyticsData = JsonUtility.FromJson<AnalyticsData>(analyticsDataRecord.Value);
        }

        UserDataRecord settingsDataRecord;
        resultData.TryGetValue(nameof(SettingsData), out settingsDataRecord);
        if (settingsDataRecord != null)
        {
            playerData.settingsData = JsonUtility.FromJson<SettingsData>(settingsDataRecord.Value);
        }

        return playerData;
    }
}
