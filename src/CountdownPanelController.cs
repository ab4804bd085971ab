/*
 * Shows one countdown step per call. The caller passes the remaining count, and the panel shows
 * the matching label with a pop-in scale tween followed by a sound. A count of zero or less hides
 * the panel.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

using DG.Tweening;

public class CountdownPanelController : BaseMonoBehaviour {

    [SerializeField] Text      countdownText  = default;
    /// <summary>
    /// Indexed by count minus one, so count 1 shows "Go!" and count 4 shows "3"; counts above 4
    /// fall outside the list.
    /// </summary>
    List<string>               countdownTexts = new List<string> { "Go!", "1", "2", "3" };

    public void Show(int count) {
	if (!gameObject.activeInHierarchy) {
	    base.Show();
	}

	ShowCountdownImage(count);
    }

    void ShowCountdownImage(int count) {
	if (count > 0) {
	    countdownText.text = countdownTexts[count - 1];

	    transform.localScale = Vector3.zero;
	    transform.DOScale(Vector3.one, 0.3f).SetEase(Ease.InOutBack).OnComplete(() => {
		AudioSystem.Instance.PlayAudioClip("Countdown", AudioLayer.Gameplay);
	    });

	} else {
	    Hide();
	}
    }
}
