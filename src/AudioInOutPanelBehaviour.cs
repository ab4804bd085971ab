/*
 * Plays an optional clip on the UI audio layer when the object is enabled and another when it is
 * disabled, so showing or hiding a panel makes a sound with no extra calls.
 */
using UnityEngine;

public class AudioInOutPanelBehaviour : MonoBehaviour
{
    #region Editor variables

    [SerializeField]
    private AudioClip inAudioClip;
    [SerializeField]
    private AudioClip outAudioClip;

    #endregion



    #region MonoBehaviour

    private void OnEnable()
    {
        if (inAudioClip != null)
        {
            AudioSystem.Instance.PlayAudioClip(inAudioClip, AudioLayer.UI, false);
        }
    }

    private void OnDisable()
    {
        if (outAudioClip != null)
        {
            AudioSystem.Instance.PlayAudioClip(outAudioClip, AudioLayer.UI, false);
        }
    }

    #endregion
}
