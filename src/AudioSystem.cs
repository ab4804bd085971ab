/*
 * Central audio hub reached through the singleton Instance, holding one music controller, SFX
 * controllers chosen by layer and a clip list searched by name. Self-registered controllers join
 * the SFX group for mute and unmute. Play requests resolve a layer to a controller, optionally
 * stop it, skip restarting the music clip already playing, and return the controller used.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class AudioSystem : Singleton<AudioSystem>
{
    #region Fields

    public AudioSourceController musicAudioSourceController;
    public List<AudioSourceController> sfxAudioSourceControllers;
    public List<AudioClip> audioClips;

    private List<AudioSourceController> registeredAudioSourceControllers = new List<AudioSourceController>();

    #endregion

    #region AudioSystem Functions

    /// <summary>
    /// A mode that is neither On nor Off leaves that group's volume as it is.
    /// </summary>
    public void Init(SettingsData settingsData)
    {
        if (settingsData.musicMode == AudioMode.Off)
        {
            Instance.MuteMusic();
        }

        if (settingsData.musicMode == AudioMode.On)
        {
            Instance.UnMuteMusic();
        }

        if (settingsData.sfxsMode == AudioMode.Off)
        {
            Instance.MuteSFXs();
        }

        if (settingsData.sfxsMode == AudioMode.On)
        {
            Instance.UnMuteSFXs();
        }
    }

    public AudioSourceController PlayAudioClip(string audioClipName, AudioLayer audioLayer, bool stopCurrentAudioClip = false)
    {
        // Takes the first clip whose name matches exactly; with no match a null clip goes through
        // and nothing starts playing.
        return DoPlayAudioClip(audioClips.FirstOrDefault(clip => clip.name == audioClipName),audioLayer, stopCurrentAudioClip);
    }

    public AudioSourceController PlayAudioClip(AudioClip audioClip, AudioLayer audioLayer, bool stopCurrentAudioClip = false)
    {
        return DoPlayAudioClip(audioClip, audioLayer, stopCurrentAudioClip);
    }

    public void UnMuteMusic()
    {
        musicAudioSourceController.UnMute();
    }

    public void MuteMusic()
    {
        musicAudioSourceController.Mute();
    }

    public void MuteSFXs()
    {
        sfxAudioSourceControllers.ForEach(sourceController => { sourceController.Mute(); });
        // Registered controllers follow the SFX mute state; one that is also in the SFX list is
        // muted twice, with the same result.
        registeredAudioSourceControllers.ForEach(sourceController => { sourceController.Mute(); });
    }

    public void UnMuteSFXs()
    {
        sfxAudioSourceControllers.ForEach(sourceController => { sourceController.UnMute(); });
        registeredAudioSourceControllers.ForEach(sourceController => { sourceController.UnMute(); });
    }

    public void UnMuteAll()
    {
        UnMuteMusic();
        UnMuteSFXs();
    }

    public void MuteAll()
    {
        MuteMusic();
        MuteSFXs();
    }

    public void Register(AudioSourceController audioSourceController)
    {
        // The add is skipped only when the controller is already in both lists.
        if (!registeredAudioSourceControllers.Contains(audioSourceController) || !sfxAudioSourceControllers.Contains(audioSourceController))
        {
            registeredAudioSourceControllers.Add(audioSourceController);
        }
    }

    public void UnRegister(AudioSourceController audioSourceController)
    {
        if (registeredAudioSourceControllers.Contains(audioSourceController))
        {
            registeredAudioSourceControllers.Remove(audioSourceController);
        }
    }

    #endregion

    #region Private Functions

    private AudioSourceController DoPlayAudioClip(AudioClip audioClip, AudioLayer audioLayer, bool stopCurrentAudioClip)
    {
        var audioSourceController = GetAudioSourceController(audioLayer);

        // Stopping first means the same-clip music check below sees a stopped source, so a forced
        // restart of the current music goes ahead.
        if (stopCurrentAudioClip && audioSourceController.IsPlaying)
        {
            audioSourceController.Stop();
        }

        if (audioLayer == AudioLayer.Music && audioSourceController.IsPlaying && audioClip == audioSourceController.Clip)
        {
            // Null tells the caller the requested music was already playing and nothing changed.
            return null;
        }

        if (audioClip != null)
        {
            audioSourceController.SetClip(audioClip);
            audioSourceController.Play();
        }

        return audioSourceController;
    }

    private AudioSourceController GetAudioSourceController(AudioLayer audioLayer)
    {
        // Non-music layers map by value minus one: a layer whose integer value is 2 uses
        // sfxAudioSourceControllers[1].
        return audioLayer == AudioLayer.Music
            ? musicAudioSourceController
            : sfxAudioSourceControllers[((int) audioLayer) - 1];
    }

    #endregion
}
