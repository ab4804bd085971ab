/*
 * Counters and flags for one session; IsFirstPlay holds while totalPlays is 0 or lower.
 */
using System;

[Serializable]
public class Session 
{
    #region Properties

    public int totalPlays = 0;
    public bool hasWatchedRewardedVideo = false;
    public bool hasMadePurchase = false;

    #endregion

    #region Getters and setters

    public bool IsFirstPlay => totalPlays <= 0;

    #endregion
}
