/*
 * Current level choices (drone, mode and stage) together with session and play state, both created
 * fresh.
 */
using System;

[Serializable]
public class Level
{
    #region Properties

    public DroneType droneType;
    public GameMode gameMode;
    public StageType stageType;
    public Session session = new Session();
    public Play play = new Play();

    #endregion
}
