/*
 * Out-of-lives screen. Init routes the video and exit buttons to two static events. Each event
 * defaults to an empty delegate, so raising it without subscribers does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class NoLifeScreenController : BaseMonoBehaviour {

    public delegate void ReturnButtonClickEventHandler();
    public static event ReturnButtonClickEventHandler ExitButtonClickEvent = delegate { };

    public delegate void VideoButtonClickEventHandler();
    public static event VideoButtonClickEventHandler  VideoButtonClickEvent = delegate { };

    [SerializeField] Button exitButton  = default;
    [SerializeField] Button videoButton = default;

    public override void Init() {
	base.Init();

	videoButton.onClick.AddListener(() => {
	    VideoButtonClickEvent();
	});
	exitButton.onClick.AddListener(() => {
	    ExitButtonClickEvent();
	});
    }
}
