/*
 * Publisher links and settings: store, social and mail URLs, a more-games title list, and
 * cross-promotion and rate-us panel settings.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class PublisherData
{
    #region Properties

    public string company;

    public string googlePlayURL;

    public string facebookURL;

    public string mailUsURL;

    public List<TitleData> moreGamesPanelData = new List<TitleData>();

    public CrossPromoPanelData crossPromoPanelData = new CrossPromoPanelData();

    public RateUsPanelData rateUsPanelData = new RateUsPanelData();

    #endregion
}
