/*
 * Player-chosen input, camera, music, sound effect and quality modes, stored together as one
 * serializable object.
 */
using System;
using UnityEngine;

[Serializable]
public class SettingsData 
{
    #region Properties

    public InputMode inputMode;
    public CameraMode cameraMode;
    public AudioMode musicMode;
    public AudioMode sfxsMode;
    public QualityLevel qualityLevel;

    #endregion
}
