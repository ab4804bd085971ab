/// <summary>
/// Engine layer indices; Host sets drone and ground objects' layers from these values.
/// </summary>
public enum CollisionLayer
{
    Default = 0,
    Drone = 8,
    Bound = 9,
    Ground = 12
}
