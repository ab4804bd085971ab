/*
 * Reads and changes the player's PlayFab virtual currency balances and returns each result as a
 * promise of Currency. Each method sends one request, returns the pending promise at once and
 * settles it in local success or error callbacks; errors become exceptions that carry PlayFab's
 * message. A separate helper turns a dictionary of code names and amounts into Currency objects.
 */
using System;
using System.Collections.Generic;
using PlayFab;
using PlayFab.ClientModels;
using RSG;

public static class CurrencyService
{
    #region Public methods

    public static Promise<Currency> GetCurrency(CurrencyCode currencyCode)
    {
        var promise = new Promise<Currency>();

        GetUserInventoryRequest request = new GetUserInventoryRequest();
        PlayFabClientAPI.GetUserInventory(request, OnSuccess, OnError);
        
        return promise;

        void OnSuccess(GetUserInventoryResult result)
        {
            try
            {
                // The balance is looked up by the enum name; a code missing from the inventory
                // makes the lookup throw, which rejects the promise.
                var coins = new Currency(currencyCode, result.VirtualCurrency[currencyCode.ToString()]);

                promise.Resolve(coins);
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

    public static Promise<Currency> SubstractCurrency(CurrencyCode currencyCode, int amount)
    {
        var promise = new Promise<Currency>();

        var request = new SubtractUserVirtualCurrencyRequest
        {
            VirtualCurrency = currencyCode.ToString(),
            Amount = amount
        };
        PlayFabClientAPI.SubtractUserVirtualCurrency(request, OnSuccess, OnError);
        
        return promise;

        void OnSuccess(ModifyUserVirtualCurrencyResult result)
        {
                // The returned currency name is parsed back into CurrencyCode and paired with the
                // new balance that PlayFab reports.
                Currency currency = new Currency((CurrencyCode) Enum.Parse(typeof(CurrencyCode), result.VirtualCurrency), result.Balance);
                promise.Resolve(currency);
        }

        void OnError(PlayFabError error)
        {
            promise.Reject(new Exception(error.ErrorMessage));
        }
    }

    public static Promise<Currency> IncreaseCurrency(CurrencyCode currencyCode, int amount)
    {
        var promise = new Promise<Currency>();

        var request = new AddUserVirtualCurrencyRequest
        {
            VirtualCurrency = currencyCode.ToString(),
            Amount = amount
        };
        PlayFabClientAPI.AddUserVirtualCurrency(request, OnSuccess, OnError);
        
        return promise;

        void OnSuccess(ModifyUserVirtualCurrencyResult result)
        {
            // As in the subtract path, the Currency carries the balance after the change, not the
            // amount that was added.
            Currency currency = new Currency((CurrencyCode) Enum.Parse(typeof(CurrencyCode), result.VirtualCurrency), result.Balance);
            promise.Resolve(currency);
        }

        void OnError(PlayFabError error)
        {
            promise.Reject(new Exception(error.ErrorMessage));
        }
    }

    public static List<Currency> CurrenciesFromPlayFabCurrencies(Dictionary<string, int> playFabCurrencies)
    {
        List<Currency> currencies = new List<Currency>();
        foreach (var item in playFabCurrencies)
        {
            // Every key must name a CurrencyCode member exactly; an unknown key makes Enum.Parse
            // throw and stops the whole conversion.
            currencies.Add(new Currency((CurrencyCode) Enum.Parse(typeof(CurrencyCode), item.Key), item.Value));
        }
        return currencies;
    }

    #endregion
}
