// Stand-in for the PlayFab client SDK (PlayFab), the game's server, kept in memory: accounts by
// custom ID, each with its inventory, virtual currencies and user data, and the title (catalog,
// currencies, title data) read from title.json. Every answer comes on a later frame; every call
// but login fails before login, and every call fails while the engine's network switch is off.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;
using PlayFab.ClientModels;
using UnityEngine;

namespace PlayFab
{
    public class PlayFabError
    {
        /// <summary>
        /// Only the message is kept. The SDK's error also carries an error code, the HTTP code and
        /// status, error details and GenerateErrorReport.
        /// </summary>
        public string ErrorMessage;

        public override string ToString() => ErrorMessage;
    }

    public static class PlayFabClientAPI
    {
        class Account
        {
            public string PlayFabId;
            public DateTime Created;
            public readonly List<ItemInstance> Inventory = new List<ItemInstance>();
            public readonly Dictionary<string, int> Currencies = new Dictionary<string, int>();
            public readonly Dictionary<string, string> Data = new Dictionary<string, string>();
        }

        class Refusal : Exception
        {
            public Refusal(string message) : base(message) { }
        }

        static readonly Dictionary<string, Account> accounts = new Dictionary<string, Account>();
        static Account player;
        static JsonObject title;

        static JsonObject Title => title ??= JsonNode.Parse(typeof(PlayFabClientAPI).Assembly.GetManifestResourceStream("title.json")).AsObject();

        static List<ClientModels.CatalogItem> Catalog =>
            Title["catalog"].Deserialize<List<ClientModels.CatalogItem>>(new JsonSerializerOptions { IncludeFields = true });

        internal static void Reset()
        {
            accounts.Clear();
            player = null;
        }

        static void Answer<TResult>(Func<TResult> handle, Action<TResult> onSuccess, Action<PlayFabError> onError, bool needsLogin = true)
        {
            Engine.Later(() =>
            {
                TResult result;
                try
                {
                    if (!Engine.Online) throw new Refusal("Cannot connect to the server");
                    if (needsLogin && player == null) throw new Refusal("Must be logged in to call this method");
                    result = handle();
                }
                catch (Refusal refusal)
                {
                    onError?.Invoke(new PlayFabError { ErrorMessage = refusal.Message });
                    return;
                }
                onSuccess?.Invoke(result);
            });
        }

        public static void LoginWithCustomID(LoginWithCustomIDRequest request, Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback) =>
            Answer(() =>
            {
                bool created = false;
                if (!accounts.TryGetValue(request.CustomId ?? "", out var account))
                {
                    if (request.CreateAccount != true || string.IsNullOrEmpty(request.CustomId)) throw new Refusal("User not found");
                    account = new Account { PlayFabId = Guid.NewGuid().ToString("N").Substring(0, 16).ToUpper(), Created = DateTime.UtcNow };
                    foreach (var currency in Title["currencies"].AsObject()) account.Currencies[currency.Key] = (int)currency.Value;
                    accounts[request.CustomId] = account;
                    created = true;
                }
                player = account;
                return new LoginResult { PlayFabId = account.PlayFabId, NewlyCreated = created };
            }, resultCallback, errorCallback, false);

        /// <summary>
        /// request.CatalogVersion is ignored and the one catalog in title.json is always returned.
        /// PlayFab returns the catalog of the named version, or the primary catalog when none is
        /// given.
        /// </summary>
        public static void GetCatalogItems(GetCatalogItemsRequest request, Action<GetCatalogItemsResult> resultCallback, Action<PlayFabError> errorCallback) =>
            Answer(() => new GetCatalogItemsResult { Catalog = Catalog }, resultCallback, errorCallback);

        public static void GetTitleData(GetTitleDataRequest request, Action<GetTitleDataResult> resultCallback, Action<PlayFabError> errorCallback) =>
            Answer(() => new GetTitleDataResult
            {
                Data = Title["titleData"].AsObject()
                    .Where(entry => request.Keys == null || request.Keys.Contains(entry.Key))
                    .ToDictionary(entry => entry.Key, entry => entry.Value.ToJsonString())
            }, resultCallback, errorCallback);

        public static void GetUserInventory(GetUserInventoryRequest request, Action<GetUserInventoryResult> resultCallback, Action<PlayFabError> errorCallback) =>
            Answer(() => new GetUserInventoryResult { Inventory = player.Inventory.ToList(), VirtualCurrency = new Dictionary<string, int>(player.Currencies) },
                resultCallback, errorCallback);

        /// <summary>Checks the price against the catalog and the balance, then grants the item and its bundled currencies.</summary>
        public static void PurchaseItem(PurchaseItemRequest request, Action<PurchaseItemResult> resultCallback, Action<PlayFabError> errorCallback) =>
            Answer(() =>
            {
                var item = Catalog.FirstOrDefault(i => i.ItemId == request.ItemId) ?? throw new Refusal("Item not found in the catalog");
                uint price = 0;
                if (item.VirtualCurrencyPrices?.TryGetValue(request.VirtualCurrency ?? "", out price) != true)
                    throw new Refusal("Item is not for sale in " + request.VirtualCurrency);
                if (price != request.Price) throw new Refusal("Wrong price");
                if (Balance(request.VirtualCurrency) < price) throw new Refusal("Insufficient funds");
                player.Currencies[request.VirtualCurrency] -= (int)price;
                var instance = new ItemInstance
                {
                    ItemId = item.ItemId,
                    ItemInstanceId = Guid.NewGuid().ToString("N").Substring(0, 16).ToUpper(),
                    ItemClass = item.ItemClass,
                    DisplayName = item.DisplayName,
                    RemainingUses = (int?)item.Consumable?.UsageCount
                };
                player.Inventory.Add(instance);
                foreach (var bundled in item.Bundle?.BundledVirtualCurrencies ?? new Dictionary<string, uint>())
                    player.Currencies[bundled.Key] = Balance(bundled.Key) + (int)bundled.Value;
                return new PurchaseItemResult { Items = new List<ItemInstance> { instance } };
            }, resultCallback, errorCallback);

        public static void ConsumeItem(ConsumeItemRequest request, Action<ConsumeItemResult> resultCallback, Action<PlayFabError> errorCallback) =>
            Answer(() =>
            {
                var instance = player.Inventory.FirstOrDefault(i => i.ItemInstanceId == request.ItemInstanceId) ?? throw new Refusal("Item not found in the inventory");
                if (instance.RemainingUses == null) throw new Refusal("Item is not consumable");
                if (instance.RemainingUses < request.ConsumeCount) throw new Refusal("Not enough uses left");
                instance.RemainingUses -= request.ConsumeCount;
                if (instance.RemainingUses == 0) player.Inventory.Remove(instance);
                return new ConsumeItemResult { ItemInstanceId = instance.ItemInstanceId, RemainingUses = instance.RemainingUses.Value };
            }, resultCallback, errorCallback);

        /// <summary>
        /// Always allowed here. PlayFab refuses client-side currency changes unless the title's API
        /// settings let clients add virtual currency.
        /// </summary>
        public static void AddUserVirtualCurrency(AddUserVirtualCurrencyRequest request, Action<ModifyUserVirtualCurrencyResult> resultCallback, Action<PlayFabError> errorCallback) =>
            Answer(() => ChangeBalance(request.VirtualCurrency, request.Amount), resultCallback, errorCallback);

        public static void SubtractUserVirtualCurrency(SubtractUserVirtualCurrencyRequest request, Action<ModifyUserVirtualCurrencyResult> resultCallback, Action<PlayFabError> errorCallback) =>
            Answer(() => ChangeBalance(request.VirtualCurrency, -request.Amount), resultCallback, errorCallback);

        public static void GetUserData(GetUserDataRequest request, Action<GetUserDataResult> resultCallback, Action<PlayFabError> errorCallback) =>
            Answer(() => new GetUserDataResult { Data = Records() }, resultCallback, errorCallback);

        public static void UpdateUserData(UpdateUserDataRequest request, Action<UpdateUserDataResult> resultCallback, Action<PlayFabError> errorCallback) =>
            Answer(() =>
            {
                foreach (var entry in request.Data) player.Data[entry.Key] = entry.Value;
                return new UpdateUserDataResult();
            }, resultCallback, errorCallback);

        public static void GetPlayerCombinedInfo(GetPlayerCombinedInfoRequest request, Action<GetPlayerCombinedInfoResult> resultCallback, Action<PlayFabError> errorCallback) =>
            Answer(() =>
            {
                var parameters = request.InfoRequestParameters;
                return new GetPlayerCombinedInfoResult
                {
                    PlayFabId = player.PlayFabId,
                    InfoResultPayload = new GetPlayerCombinedInfoResultPayload
                    {
                        UserData = parameters.GetUserData ? Records() : null,
                        UserInventory = parameters.GetUserInventory ? player.Inventory.ToList() : null,
                        UserVirtualCurrency = parameters.GetUserVirtualCurrency ? new Dictionary<string, int>(player.Currencies) : null,
                        AccountInfo = parameters.GetUserAccountInfo ? AccountInfo(player) : null
                    }
                };
            }, resultCallback, errorCallback);

        public static void GetAccountInfo(GetAccountInfoRequest request, Action<GetAccountInfoResult> resultCallback, Action<PlayFabError> errorCallback) =>
            Answer(() =>
            {
                var account = request.PlayFabId == null ? player : accounts.Values.FirstOrDefault(a => a.PlayFabId == request.PlayFabId);
                return new GetAccountInfoResult { AccountInfo = AccountInfo(account ?? throw new Refusal("Account not found")) };
            }, resultCallback, errorCallback);

        static int Balance(string code)
        {
            if (!Title["currencies"].AsObject().ContainsKey(code)) throw new Refusal("Unknown virtual currency " + code);
            return player.Currencies.TryGetValue(code, out var balance) ? balance : 0;
        }

        static ModifyUserVirtualCurrencyResult ChangeBalance(string code, int change)
        {
            int balance = Balance(code) + change;
            if (balance < 0) throw new Refusal("Insufficient funds");
            player.Currencies[code] = balance;
            return new ModifyUserVirtualCurrencyResult { VirtualCurrency = code, Balance = balance, BalanceChange = change };
        }

        /// <summary>
        /// LastUpdated is stamped with the time of the read, not the time of the write. PlayFab
        /// returns when each key was really last updated.
        /// </summary>
        static Dictionary<string, UserDataRecord> Records() =>
            player.Data.ToDictionary(entry => entry.Key, entry => new UserDataRecord { Value = entry.Value, LastUpdated = DateTime.UtcNow });

        /// <summary>
        /// DisplayName is always null here, because the stub has no call that sets one. PlayFab
        /// returns the title display name the player has set.
        /// </summary>
        static UserAccountInfo AccountInfo(Account account) =>
            new UserAccountInfo { PlayFabId = account.PlayFabId, Created = account.Created, TitleInfo = new UserTitleInfo() };
    }
}
