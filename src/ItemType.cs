/// <summary>
/// Five item kinds, with Undefined last.
/// </summary>
public enum ItemType
{
    Drone,
    Prize,
    IAPItem,
    Other,
    Undefined
}
