/*
 * Serializable settings for a cross-promotion prompt: timing and limit counters plus the list of
 * titles it can show.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class CrossPromoPanelData
{
   #region Properties

   public int daysUntilPrompt;
   public int maxDailyPrompts;
   public int usesUntilPrompt;
   public int remindPeriod;
   public int initialSession;
   public int initialPlay;
   public int maxSessionPrompts;
   public List<TitleData> titlesData = new List<TitleData>();
   #endregion
}
