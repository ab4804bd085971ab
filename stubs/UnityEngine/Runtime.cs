// Stand-in for the Unity engine: the clock, application, log, input, device, saved preferences,
// web requests (no network call is made), yield instructions and the inspector attributes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// Fixed frame time here; Unity measures it anew each frame.
        /// </summary>
        public static float deltaTime = 1f / 30;
        public static float time;
        public static float fixedDeltaTime = 0.02f;
    }

    public enum RuntimePlatform { WindowsEditor, OSXPlayer, IPhonePlayer, Android, LinuxPlayer }

    public enum QualityLevel { Fastest, Fast, Simple, Good, Beautiful, Fantastic }

    public static class Application
    {
        public static int targetFrameRate = -1;
        /// <summary>
        /// Always Android here, whatever the machine, unlike Unity, which reports the real
        /// platform.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;

        public static void OpenURL(string url) => Console.WriteLine("OpenURL: " + url);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
        public static void LogException(Exception exception) => Console.WriteLine("Exception: " + exception.GetType().Name + ": " + exception.Message);
    }

    public static class Input
    {
        public static Vector3 acceleration = Vector3.zero;
    }

    public static class SystemInfo
    {
        /// <summary>
        /// A new identifier each run, unlike Unity's, which stays the same on a device.
        /// </summary>
        public static readonly string deviceUniqueIdentifier = Guid.NewGuid().ToString("N");
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, string> values = new Dictionary<string, string>();

        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out var v) ? v : defaultValue;
        public static void SetString(string key, string value) => values[key] = value;
        /// <summary>
        /// Values live only in memory: Save writes nothing, while Unity stores them on disk.
        /// </summary>
        public static void Save() { }
        public static void DeleteAll() => values.Clear();
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool allowSceneActivation = true;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
    }

    /// <summary>A web request that is answered at once: a blank texture, or an error while the network switch is off.</summary>
    public class WWW : YieldInstruction, IDisposable
    {
        public readonly string url;
        public readonly string error;
        public readonly Texture2D texture;

        public WWW(string url)
        {
            this.url = url;
            if (Engine.Online) texture = new Texture2D(1, 1);
            else error = "Cannot resolve destination host";
        }

        public bool isDone => true;

        public void Dispose() { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public class RequireComponent : Attribute
    {
        public readonly Type[] types;

        public RequireComponent(Type type) { types = new[] { type }; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class CreateAssetMenuAttribute : Attribute
    {
        public string fileName;
        public string menuName;
        public int order;
    }
}
