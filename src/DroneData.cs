/*
 * Editor-created asset holding a drone's type and five integer stats that default to 10; the Range
 * attribute keeps inspector edits within 0 to 20.
 */
using UnityEngine;
[CreateAssetMenu(fileName = "DroneData", menuName = "ScriptableObject/Drone", order = 1)]
public class DroneData : ScriptableObject
{
    public const int minStatValue = 0;
    public const int maxStatValue = 20;
    
    public DroneType type;
    [Range(minStatValue, maxStatValue)]
    public int hp = 10;
    [Range(minStatValue, maxStatValue)]
    public int mass = 10;
    [Range(minStatValue, maxStatValue)]
    public int acceleration = 10;
    [Range(minStatValue, maxStatValue)]
    public int speed = 10;
    [Range(minStatValue, maxStatValue)]
    public int handling = 10;
}
