/*
 * Shows a coin total and a timer. Each Show overload activates the panel only if it is inactive
 * and updates only its own label, leaving the other label as it was.
 */
using UnityEngine;
using UnityEngine.UI;

public class StatsPanelController : BaseMonoBehaviour {

    [SerializeField] Text coinsValueText = default;
    [SerializeField] Text timerText      = default;

    public void Show(Currency currency) {
	if (!gameObject.activeInHierarchy) {
	    base.Show();
	}

	coinsValueText.text = currency.value.ToString();
    }
    public void Show(int time) {
	if (!gameObject.activeInHierarchy) {
	    base.Show();
	}

	timerText.text = time.ToString();
    }
}
