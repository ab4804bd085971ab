/// <summary>
/// One sound layer for music plus three effect layers; Host gives each effect layer its own source.
/// </summary>
public enum AudioLayer
{
    Music = 0,
    Gameplay = 1,
    Environment = 2,
    UI = 3
}
