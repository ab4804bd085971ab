/// <summary>
/// Three input modes; the selection panel maps its button index i to mode i.
/// </summary>
public enum InputMode
{
    Mode_01,
    Mode_02,
    Mode_03
}
