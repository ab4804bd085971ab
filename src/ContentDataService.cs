/*
 * Loads the ContentData title-data entry from PlayFab and parses its JSON with Unity's
 * JsonUtility, resolving or rejecting a promise from the asynchronous callbacks.
 */
using System;
using System.Collections.Generic;
using PlayFab;
using PlayFab.ClientModels;
using RSG;
using UnityEngine;
using static System.Enum;

public static class ContentDataService 
{
    private const string CONTENT_DATA_KEY = "ContentData";
    #region Public methods

    public static Promise<ContentData> GetContentData()
    {
        var promise = new Promise<ContentData>();

        GetTitleDataRequest request = new GetTitleDataRequest
        {
            Keys = new List<string> {CONTENT_DATA_KEY}
        };
        PlayFabClientAPI.GetTitleData(request, OnSuccess, OnError);

        // The promise is returned at once; the local functions below settle it later, when PlayFab
        // responds.
        return promise;

        void OnSuccess(GetTitleDataResult result)
        {
            try
            {
                // A missing key makes the dictionary indexer throw, which rejects the promise in
                // the same way as a parse failure.
                ContentData contentData = JsonUtility.FromJson<ContentData>(result.Data[CONTENT_DATA_KEY]);
                
                promise.Resolve(contentData);
            }
            catch (Exception exception)
            {
                promise.Reject(exception);
            }
        }

        void OnError(PlayFabError error)
        {
            promise.Reject(new Exception(error.ErrorMessage));
        }
    }

    #endregion
}
