/*
 * Loads the game's rules from the RulesData title-data key and parses the JSON into a RulesData
 * object, resolving or rejecting the returned promise.
 */
using System.Collections.Generic;
using PlayFab;
using PlayFab.ClientModels;
using RSG;
using UnityEngine;

public class RulesDataService
{
    const string RULES_DATA_KEY = "RulesData";

    public static Promise<RulesData> GetRulesData()
    {
        var promise = new Promise<RulesData>();

        var request = new GetTitleDataRequest { Keys = new List<string> { RULES_DATA_KEY } };
        PlayFabClientAPI.GetTitleData(request,
            (result) => {
                try
                {
                    // If the title has no such entry, the indexer throws, and that exception or a
                    // JSON parse error is rejected.
                    var rulesData = JsonUtility.FromJson<RulesData>(result.Data[RULES_DATA_KEY]);
                    promise.Resolve(rulesData);
                }
                catch (System.Exception ex)
                {
                    promise.Reject(ex);
                }
            },
                (error) => { promise.Reject(new System.Exception(error.ErrorMessage)); });
        return promise;
    }
}
