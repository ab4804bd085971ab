/*
 * Fetches one PlayFab title-data entry and parses its JSON into PublisherData with JsonUtility.
 */
using System.Collections.Generic;
using PlayFab;
using PlayFab.ClientModels;
using RSG;
using UnityEngine;

public static class PublisherDataService
{
    const string PUBLISHER_DATA_KEY = "PublisherData";

    public static Promise<PublisherData> GetPublisherData()
    {
        var promise = new Promise<PublisherData>();

        var request = new GetTitleDataRequest() { Keys = new List<string> { PUBLISHER_DATA_KEY } };
        PlayFabClientAPI.GetTitleData(request, 
            (result) => {
                try
                {
                    // A missing key makes the indexer throw KeyNotFoundException, and a parse
                    // failure throws as well; the catch turns either into a rejection.
                    var publisherData = JsonUtility.FromJson<PublisherData>(result.Data[PUBLISHER_DATA_KEY]);
                    promise.Resolve(publisherData);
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
