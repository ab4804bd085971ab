/*
 * Fetches a PlayFab account by PlayFab ID and converts it to the game's User type; PlayerService
 * shares the converter.
 */
using PlayFab;
using PlayFab.ClientModels;
using RSG;

public static class UserService
{
    public static Promise<User> GetUser(string playfabID)
    {
        Promise<User> promise = new Promise<User>();

        var request = new GetAccountInfoRequest
        {
            PlayFabId = playfabID
        };
        PlayFabClientAPI.GetAccountInfo(request,
            (result) =>
            {
                try
                {
                    User user = UserFromPlayFabUserAccountInfo(result.AccountInfo);
                    promise.Resolve(user);
                }
                catch (System.Exception ex)
                {
                    promise.Reject(ex);
                }
            },
            (error) => { promise.Reject(new System.Exception(error.ErrorMessage)); });

        return promise;
    }

    public static User UserFromPlayFabUserAccountInfo(UserAccountInfo info)
    {
        // If TitleInfo is null this throws NullReferenceException, which GetUser catches and turns
        // into a rejection.
        return new User(info.PlayFabId, info.Created, info.TitleInfo.DisplayName);
    }
}
