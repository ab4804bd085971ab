/// <summary>
/// The two stat kinds, with implicit values Battery 0 and Life 1.
/// </summary>
public enum StatType
{
    Battery,
    Life
}
