/*
 * Test-level settings held in ConfigData: stage, game mode, drone, bubble count at level end and
 * starting HP.
 */
using System;

[Serializable]
public class TestLevelData 
{
   #region Properties

   public StageType stageType;
   public GameMode gameMode;
   public Drone droneType;
   public int levelEndBubblesAmount;
   public float playerInitialHP;

   #endregion
}
