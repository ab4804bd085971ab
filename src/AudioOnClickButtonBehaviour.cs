/*
 * Adds a click sound to the Button on the same object, so each press plays the chosen clip on the
 * UI audio layer.
 */
using UnityEngine;
using UnityEngine.UI;

public class AudioOnClickButtonBehaviour : MonoBehaviour
{
   #region Editor variables

   [SerializeField]
   private AudioClip audioClip;

   #endregion

   #region MonoBehaviour

   private void Awake()
   {
      this.GetComponent<Button>().onClick.AddListener(() =>
      {
         AudioSystem.Instance.PlayAudioClip(audioClip, AudioLayer.UI, false);
      });
   }

   #endregion
}
