/*
 * Wraps the AdinCube SDK for banner, interstitial and rewarded ads. Init must run first: it sets
 * the app key, preloads each ad type, passes GDPR consent and subscribes to the rewarded-ad
 * events. ShowRewardedVideo stores the caller's callbacks in the two fields below, and the event
 * handlers OnAdCompleted and OnAdHidden later invoke them and fetch the next rewarded ad.
 */
using UnityEngine;

public class AdSystem : Singleton<AdSystem> 
{
    /// <summary>
    /// Set by each ShowRewardedVideo call, replacing the previous callback, and read when the SDK
    /// reports that a rewarded ad completed.
    /// </summary>
    System.Action OnRewardedVideoCompleted = null;
    System.Action OnRewardedVideoHidden = null;

    public void Init()
    {
        AdinCube.SetAndroidAppKey(Config.adSystemAppKey);
        AdinCube.Interstitial.Init();
        AdinCube.Rewarded.Fetch();
        AdinCube.Banner.Load(AdinCube.Banner.Size.Normal, AdinCube.Banner.Position.Bottom);
        if (GDPRService.GetPrivacyAccepted())
        {
            AdinCube.UserConsent.SetAccepted();
        }
        // Removing before adding keeps a repeated Init from subscribing the handlers twice, which
        // would run each callback twice per ad.
        RemoveListeners();
        AddListeners();
    }

    public void OnDestroy()
    {
        RemoveListeners();
    }

    public void ShowBanner()
    {
        AdinCube.Banner.Show(AdinCube.Banner.Size.Normal, AdinCube.Banner.Position.Bottom);
    }

    public void HideBanner()
    {
        AdinCube.Banner.Hide();
        // Reloading right after hiding keeps a banner ready for the next ShowBanner call.
        AdinCube.Banner.Load(AdinCube.Banner.Size.Normal, AdinCube.Banner.Position.Bottom);
    }

    public bool ShowRewardedVideo(System.Action OnRewardedVideoCompleted, System.Action OnRewardedVideoHidden = null)
    {
        // The callbacks are stored even when no ad is ready and false is returned.
        this.OnRewardedVideoCompleted = OnRewardedVideoCompleted;
        this.OnRewardedVideoHidden = OnRewardedVideoHidden;

        if (AdinCube.Rewarded.IsReady())
        {
            AdinCube.Rewarded.Show();
            return true;
        }
        else
        {
            return false;
        }
    }

    public bool ShowInterstitialVideo()
    {
        if (AdinCube.Interstitial.IsReady())
        {
            AdinCube.Interstitial.Show();
            return true;
        }
        else
        {
            return false;
        }
    }

    public void OnAdCompleted()
    {
        if (OnRewardedVideoCompleted != null)
        {
            OnRewardedVideoCompleted();
        }
        AdinCube.Rewarded.Fetch();
    }

    public void OnAdHidden()
    {
        if (OnRewardedVideoHidden != null)
        {
            OnRewardedVideoHidden();
        }
        AdinCube.Rewarded.Fetch();
    }

    void AddListeners()
    {
        AdinCubeRewardedEventManager.OnAdCompleted += OnAdCompleted; 
        AdinCubeRewardedEventManager.OnAdHidden += OnAdHidden; 
    }

    void RemoveListeners()
    {
        AdinCubeRewardedEventManager.OnAdCompleted -= OnAdCompleted; 
        AdinCubeRewardedEventManager.OnAdHidden -= OnAdHidden; 
    }
}
