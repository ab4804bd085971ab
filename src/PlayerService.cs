/*
 * Loads a whole Player with one PlayFab combined-info call that requests user data, inventory,
 * virtual currency, statistics and account info. The data, inventory, currency and user services'
 * converters then build the Player from that payload. A PlayFab error, or any exception thrown by
 * those converters, rejects the returned promise.
 */
using System;
using RSG;
using PlayFab;
using PlayFab.ClientModels;

public static class PlayerService
{
    public static Promise<Player> GetPlayer()
    {
        Promise<Player> promise = new Promise<Player>();

        var infoRequestParams = new GetPlayerCombinedInfoRequestParams
        {
            GetUserData = true,
            GetUserInventory = true,
            GetUserVirtualCurrency = true,
            GetPlayerStatistics = true,
            GetUserAccountInfo = true
        };
        var request = new GetPlayerCombinedInfoRequest
        {
            InfoRequestParameters = infoRequestParams
        };
        PlayFabClientAPI.GetPlayerCombinedInfo(request,
            (result) =>
            {
                try {
                    var player = PlayerFromPlayFabInfoResultPayload(result.InfoResultPayload);
                    promise.Resolve(player);
                }
                catch (Exception ex)
                {
                    promise.Reject(ex);
                }
            },
            (error) => { promise.Reject(new Exception(error.ErrorMessage)); });

        return promise;
    }

    public static Player PlayerFromPlayFabInfoResultPayload(GetPlayerCombinedInfoResultPayload infoResultPayload)
    {
        // Coins take the first entry of the converted currency list.
        return new Player
        {
            playerData = PlayerDataService.PlayerDataFromPlayFabPlayerData(infoResultPayload.UserData),
            inventory = InventoryService.InventoryFromPlayFabInventory(infoResultPayload.UserInventory),
            coins = CurrencyService.CurrenciesFromPlayFabCurrencies(infoResultPayload.UserVirtualCurrency)[0],
            user = UserService.UserFromPlayFabUserAccountInfo(infoResultPayload.AccountInfo)
        };
    }
}
