/// <summary>
/// Two states, which the settings panel flips for music and for effects.
/// </summary>
public enum AudioMode
{
    On,
    Off
}
