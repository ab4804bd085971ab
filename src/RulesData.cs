using System;
using UnityEngine;

[Serializable]
public class RulesData 
{
   #region Properties
   public float initialBattery = 100;
   public int initialLives = 3;
   public float batteryConsumptionRatio = 2f;
   public int collectableItemCoins = 50;
   public int collectableItemBattery = 20;
   /// <summary>
   /// Time in seconds.
   /// </summary>
   public float droneInvulnerableStateTime = 3; //The amount of seconds it takes for a player to return to it's vulnerable state after being hit
   public float droneImpulseForLowerCollision = 40;

   [Header("In game rewarded videos")] 
   public int livesForRewardedVideo = 1;
   public int rewardedVideoLives = 1;
   /// <summary>
   /// Percentages here are whole-number ints, matching Stat.IncreasePercentage(int).
   /// </summary>
   public int batteryPercentageForRewardedVideo = 20;
   public int rewardedVideoBatteryPercentage = 50;

   #endregion
}
