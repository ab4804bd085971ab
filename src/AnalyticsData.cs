/*
 * Holds per-player usage counters and flags, with dates kept as invariant-culture strings and
 * parsed back into DateTime on read, so each stored string round-trips whatever the device locale.
 */
using System;
using System.Globalization;

[Serializable]
public class AnalyticsData
{
   #region Keys

   public const string CREATED_AT = "CreatedAt";
   public const string TOTAL_PLAYS_KEY = "TotalPlays";
   public const string HAS_RATED_US_KEY = "HasRatedUs";
   public const string HAS_MAILED_US_KEY = "HasMailedUs";

   #endregion

   #region Properties

   public string createdAt = DateTime.Now.ToString(CultureInfo.InvariantCulture);
   public int totalSessions = 0;
   public bool hasRatedUs = false;
   public bool hasMailedUs = false;
   public string lastRateUsReminderDate = DateTime.Now.ToString(CultureInfo.InvariantCulture);
   public int lastRateUsReminderTotalSessions = 0;

   #endregion

   #region Getters and setters

   public DateTime CreatedAt => DateTime.Parse(createdAt, CultureInfo.InvariantCulture);

   public bool IsFirstSession => totalSessions <= 1;

   /// <summary>
   /// True for 3, 6 and 9 sessions, and also for 0 because 0 % 3 is 0; once the player has rated,
   /// it stays false.
   /// </summary>
   public bool IsRateUsPlay => !hasRatedUs && totalSessions % 3 == 0;

   public DateTime LastRateUsReminderDate => DateTime.Parse(lastRateUsReminderDate, CultureInfo.InvariantCulture);

   #endregion
}
