/*
 * Connection error screen that raises the static TryAgainButtonClickEvent when its button is
 * clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class NoConnectionScreenController : BaseMonoBehaviour {

    public delegate void TryAgainButtonClickEventHandler();
    public static event TryAgainButtonClickEventHandler TryAgainButtonClickEvent = delegate { };

    [SerializeField] Button tryAgainButton = default;

    public override void Init() {
	base.Init();

	tryAgainButton.onClick.AddListener(InvokeTryAgainButtonClickEvent);
    }

    /// <summary>
    /// Public, so code other than the button can raise the same retry event.
    /// </summary>
    public void InvokeTryAgainButtonClickEvent() {
	TryAgainButtonClickEvent();
    }
}
