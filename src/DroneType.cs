/// <summary>
/// Three drone types; Host gives each speed and acceleration of 8 plus 4 times its index.
/// </summary>
public enum DroneType
{
    Quadcopter,
    Hexacopter,
    Octocopter
}
