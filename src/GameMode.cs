/// <summary>
/// The only game mode, Exploration.
/// </summary>
public enum GameMode
{
    Exploration
}
