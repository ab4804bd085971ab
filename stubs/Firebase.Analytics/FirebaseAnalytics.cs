// Stand-in for Firebase Analytics (Firebase.Analytics): each event is printed, nothing is sent.
using System;

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public const string EventLogin = "login";
        public const string EventLevelStart = "level_start";

        public static void LogEvent(string name) => Console.WriteLine($"Analytics: {name}");
        public static void LogEvent(string name, string parameterName, string parameterValue) => Console.WriteLine($"Analytics: {name} {parameterName}={parameterValue}");
        public static void LogEvent(string name, string parameterName, int parameterValue) => Console.WriteLine($"Analytics: {name} {parameterName}={parameterValue}");
    }
}
