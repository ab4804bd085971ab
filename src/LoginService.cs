/*
 * Starts the Facebook SDK and logs into PlayFab with a custom ID. Init resolves Unregistered after
 * a first-time Facebook initialization, and Facebook when the SDK was already initialized.
 * LoginWithCustomID falls back to the device's unique identifier and creates the PlayFab account
 * if none exists.
 */
using System;
using Facebook.Unity;
using RSG;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;

public static class LoginService
{
    private const string LOGIN_ERROR_MESSAGE = "There's been an error login!";

    public static Promise<UserType> Init()
    {
        var promise = new Promise<UserType>();

        try
        {
            if (FB.IsInitialized == false)
            {
                FB.Init(() =>
                {
                    promise.Resolve(UserType.Unregistered);
                    FB.ActivateApp();
                });
            }
            else
            {
                promise.Resolve(UserType.Facebook);
            }
        }
        catch (Exception ex)
        {
            promise.Reject(ex);
        }

        return promise;
    }

    public static Promise LoginWithCustomID(string customID = null)
    {
        var promise = new Promise();
        var request = new LoginWithCustomIDRequest()
        {
            CreateAccount = true,
            CustomId = customID ?? SystemInfo.deviceUniqueIdentifier
        };
        PlayFabClientAPI.LoginWithCustomID(request,
            (result) =>
            {
                try
                {
                    var PlayFabId = result.PlayFabId;
                    promise.Resolve();
                }
                catch (Exception ex)
                {
                    promise.Reject(ex);
                }
            },
            (error) => { promise.Reject(new Exception(LOGIN_ERROR_MESSAGE)); });
        return promise;

    }
}
