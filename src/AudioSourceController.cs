/*
 * Wraps the AudioSource on the same object so AudioSystem can play, stop, mute and retune it.
 * Awake captures the source's starting volume, loop and play-on-awake settings and, when
 * autoRegister is set and an AudioSystem exists, registers itself there; OnDestroy unregisters it.
 * Mute sets volume to zero and UnMute restores the captured starting volume.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class AudioSourceController : MonoBehaviour
{
    private AudioSource audioSource;
    /// <summary>
    /// Taken once in Awake; UnMute reads its volume, so volume changes made after Awake are lost on
    /// unmute.
    /// </summary>
    private AudioSourceData initialAudioSourceData;

    /// <summary>
    /// Read only in Awake, so changing it later does not affect registration.
    /// </summary>
    public bool autoRegister = true;

    #region Properties

    public bool IsPlaying
    {
        get { return audioSource != null && audioSource.isPlaying; }
    }

    public AudioClip Clip
    {
        get { return audioSource.clip; }
    }

    public bool IsMuted
    {
        // Exact zero comparison, so true after Mute or whenever other code sets volume to zero.
        get { return audioSource.volume == 0; }
    }

    #endregion

    #region MonoBehaviour Functions

    private void Awake()
    {
        audioSource = GetComponent<AudioSource>();

        initialAudioSourceData = new AudioSourceData(audioSource);

        if (AudioSystem.Instance != null && autoRegister)
        {
            AudioSystem.Instance.Register(this);
        }
    }

    private void OnDestroy()
    {
        if (AudioSystem.Instance != null)
        {
            AudioSystem.Instance.UnRegister(this);
        }
    }

    #endregion

    #region AudioSourceController Functions

        public void Play()
        {
            if (audioSource != null)
            {
                audioSource.Play();
            }
        }

        public void Stop()
        {
            if (audioSource != null)
            {
                audioSource.Stop();
            }
        }

        public void UnMute()
        {
            audioSource.volume = initialAudioSourceData.volume;
        }

        public void Mute()
        {
            audioSource.volume = 0.0f;
        }

        public void SetClip(AudioClip audioClip)
        {
            if (audioSource != null && audioClip != null)
            {
                audioSource.clip = audioClip;
            }
        }

        public void SetPitch(float pitch)
        {
            audioSource.pitch = pitch;
        }

        public void SetSpatialBlend(float spatialBlend)
        {
            // Moves the blend a Time.deltaTime fraction toward a fixed target, 0.25 when the
            // argument exceeds 1, otherwise 0.75; at 60 fps one call from 0 toward 0.75 gives
            // 0.0125, so it needs calling every frame to get there.
            audioSource.spatialBlend = Mathf.Lerp(audioSource.spatialBlend, spatialBlend > 1 ? 0.25f : 0.75f, Time.deltaTime * 1);
        }

    #endregion
}

[System.Serializable]
public class AudioSourceData
{
    public float volume;
    public bool playOnAwake;
    public bool loop;

    public AudioSourceData(AudioSource audioSource)
    {
        volume = audioSource.volume;
        playOnAwake = audioSource.playOnAwake;
        loop = audioSource.loop;
    }
}
