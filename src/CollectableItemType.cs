/// <summary>
/// The two pickup kinds; a pickup's clip name is its type plus 'Pickup'.
/// </summary>
public enum CollectableItemType
{
    Coin,
    Battery
}
