// Stand-in for the Facebook SDK (Facebook.Unity), a sign-in service: initialising always succeeds
// and nothing is sent anywhere.
using System;

namespace Facebook.Unity
{
    public static class FB
    {
        public static bool IsInitialized { get; private set; }

        public static void Init(Action onInitComplete = null)
        {
            IsInitialized = true;
            onInitComplete?.Invoke();
        }

        public static void ActivateApp() => Console.WriteLine("FB.ActivateApp");

        internal static void Reset() => IsInitialized = false;
    }
}
