/// <summary>
/// Two currency codes, CO and RM.
/// </summary>
public enum CurrencyCode
{
    CO,
    RM
}
