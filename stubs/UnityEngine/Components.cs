// Stand-in for the Unity engine: audio, animation, rendering, particles, cameras and textures,
// kept as plain state that the scripts set and read.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = (float)lengthSamples / frequency };
    }

    /// <summary>Plays its clip for the clip's length, or until stopped when it loops.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public float pitch = 1;
        public float spatialBlend;
        public bool loop;
        public bool playOnAwake;

        bool playing;
        float startTime;

        public bool isPlaying => playing && clip != null && (loop || Time.time < startTime + clip.length);

        public void Play()
        {
            playing = clip != null;
            startTime = Time.time;
        }

        public void Stop() => playing = false;
    }

    public class Animator : Behaviour
    {
        public string currentState { get; private set; }

        public void Play(string stateName) => currentState = stateName;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    /// <summary>Alive for its duration after Play.</summary>
    public class ParticleSystem : Component
    {
        public float duration = 0.5f;

        bool playing;
        float startTime;

        public bool isPlaying => playing && Time.time < startTime + duration;

        public void Play()
        {
            playing = true;
            startTime = Time.time;
        }

        public void Stop() => playing = false;
        public void Clear() { }
        public bool IsAlive() => isPlaying;
    }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                foreach (var camera in FindObjectsOfType<Camera>())
                    if (camera.enabled && camera.tag == "MainCamera") return camera;
                return null;
            }
        }
    }

    /// <summary>The root of a scene's user interface.</summary>
    public class Canvas : Behaviour { }

    public class Texture : Object { }

    public class Texture2D : Texture
    {
        public readonly int width, height;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }
}
