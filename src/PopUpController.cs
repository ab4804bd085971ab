using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A message with a title; closing it runs the close action that came with it.
/// </summary>
public class PopUpController : BaseMonoBehaviour {

    [SerializeField] Text   titleText   = default;
    [SerializeField] Text   messageText = default;
    [SerializeField] Button closeButton = default;

    PopUpData popUpData = default;

    public override void Init() {
	base.Init();

	closeButton.onClick.AddListener(() => {
	    Hide();
	    popUpData.onClose?.Invoke();
	});
    }

    public void Show(PopUpData popUpData) {
	base.Show();

	this.popUpData   = popUpData;
	titleText.text   = popUpData.title;
	messageText.text = popUpData.message;
    }
}
