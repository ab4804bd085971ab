/// <summary>
/// The only pop-up type, Info.
/// </summary>
public enum PopUpType
{
    Info
}
