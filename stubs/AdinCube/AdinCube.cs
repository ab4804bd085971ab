// Stand-in for the AdinCube ad network, an ad service: every call prints; a fetched rewarded video
// is ready, and showing it raises OnAdCompleted and then OnAdHidden on a later frame.
using System;
using UnityEngine;

public static class AdinCube
{
    public static void SetAndroidAppKey(string appKey) => Console.WriteLine("AdinCube: app key " + appKey);

    internal static void Reset()
    {
        Rewarded.ready = false;
        Interstitial.ready = false;
        AdinCubeRewardedEventManager.Reset();
    }

    public static class UserConsent
    {
        public static void SetAccepted() => Console.WriteLine("AdinCube: user consent accepted");
    }

    public static class Interstitial
    {
        internal static bool ready;

        public static void Init() => ready = true;
        public static bool IsReady() => ready;
        public static void Show() => Console.WriteLine("AdinCube: interstitial shown");
    }

    public static class Rewarded
    {
        internal static bool ready;

        /// <summary>
        /// The video is ready at once and never fails, even while Engine.Online is off. The real
        /// SDK downloads the ad first, so IsReady can stay false for a while or for good.
        /// </summary>
        public static void Fetch() => ready = true;
        public static bool IsReady() => ready;

        public static void Show()
        {
            Console.WriteLine("AdinCube: rewarded video shown");
            ready = false;
            Engine.Later(AdinCubeRewardedEventManager.Raise);
        }
    }

    public static class Banner
    {
        public enum Size { Normal }
        public enum Position { Top, Bottom }

        public static void Load(Size size, Position position) => Console.WriteLine("AdinCube: banner loaded");
        public static void Show(Size size, Position position) => Console.WriteLine("AdinCube: banner shown");
        public static void Hide() => Console.WriteLine("AdinCube: banner hidden");
    }
}

public static class AdinCubeRewardedEventManager
{
    public static event Action OnAdCompleted = delegate { };
    public static event Action OnAdHidden = delegate { };

    internal static void Reset()
    {
        OnAdCompleted = delegate { };
        OnAdHidden = delegate { };
    }

    internal static void Raise()
    {
        OnAdCompleted();
        OnAdHidden();
    }
}
