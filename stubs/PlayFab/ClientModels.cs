// Stand-in for the PlayFab client SDK's models (PlayFab.ClientModels), the requests and results of
// the game's server: the members the scripts and the stand-in server use.
using System;
using System.Collections.Generic;

namespace PlayFab.ClientModels
{
    public class LoginWithCustomIDRequest { public bool? CreateAccount; public string CustomId; }
    public class LoginResult { public string PlayFabId; public bool NewlyCreated; }

    public class GetCatalogItemsRequest { public string CatalogVersion; }
    public class GetCatalogItemsResult { public List<CatalogItem> Catalog; }

    public class CatalogItem
    {
        public string ItemId;
        public string ItemClass;
        public string DisplayName;
        public string Description;
        public Dictionary<string, uint> VirtualCurrencyPrices;
        public CatalogItemBundleInfo Bundle;
        public CatalogItemConsumableInfo Consumable;
    }

    public class CatalogItemBundleInfo { public Dictionary<string, uint> BundledVirtualCurrencies; }
    public class CatalogItemConsumableInfo { public uint? UsageCount; }

    public class ItemInstance
    {
        public string ItemId;
        public string ItemInstanceId;
        public string ItemClass;
        public string DisplayName;
        public int? RemainingUses;
    }

    public class GetUserInventoryRequest { }
    public class GetUserInventoryResult { public List<ItemInstance> Inventory; public Dictionary<string, int> VirtualCurrency; }

    public class PurchaseItemRequest { public string ItemId; public int Price; public string VirtualCurrency; }
    public class PurchaseItemResult { public List<ItemInstance> Items; }

    public class ConsumeItemRequest { public string ItemInstanceId; public int ConsumeCount; }
    public class ConsumeItemResult { public string ItemInstanceId; public int RemainingUses; }

    public class GetTitleDataRequest { public List<string> Keys; }
    public class GetTitleDataResult { public Dictionary<string, string> Data; }

    public class AddUserVirtualCurrencyRequest { public string VirtualCurrency; public int Amount; }
    public class SubtractUserVirtualCurrencyRequest { public string VirtualCurrency; public int Amount; }
    public class ModifyUserVirtualCurrencyResult { public string VirtualCurrency; public int Balance; public int BalanceChange; }

    public class UserDataRecord { public string Value; public DateTime LastUpdated; }
    public class GetUserDataRequest { }
    public class GetUserDataResult { public Dictionary<string, UserDataRecord> Data; }
    public class UpdateUserDataRequest { public Dictionary<string, string> Data; }
    public class UpdateUserDataResult { }

    public class GetPlayerCombinedInfoRequestParams
    {
        public bool GetUserData;
        public bool GetUserInventory;
        public bool GetUserVirtualCurrency;
        public bool GetPlayerStatistics;
        public bool GetUserAccountInfo;
    }

    public class GetPlayerCombinedInfoRequest { public GetPlayerCombinedInfoRequestParams InfoRequestParameters; }
    public class GetPlayerCombinedInfoResult { public string PlayFabId; public GetPlayerCombinedInfoResultPayload InfoResultPayload; }

    public class GetPlayerCombinedInfoResultPayload
    {
        public Dictionary<string, UserDataRecord> UserData;
        public List<ItemInstance> UserInventory;
        public Dictionary<string, int> UserVirtualCurrency;
        public UserAccountInfo AccountInfo;
    }

    public class GetAccountInfoRequest { public string PlayFabId; }
    public class GetAccountInfoResult { public UserAccountInfo AccountInfo; }
    public class UserAccountInfo { public string PlayFabId; public DateTime Created; public UserTitleInfo TitleInfo; }
    public class UserTitleInfo { public string DisplayName; }
}
