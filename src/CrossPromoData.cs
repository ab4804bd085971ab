using System;
using System.Collections.Generic;

[Serializable]
public class CrossPromoData
{
   #region Properties

   public int daysUntilPrompt;
   public int maxDailyPrompts;
   public int usesUntilPrompt;
   public int remindPeriod;
   public List<TitleData> titlesData = new List<TitleData>();
   #endregion
}
