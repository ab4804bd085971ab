/*
 * Runs the level loading screen. Init wires the tips panel and the skip button. Show picks a tip
 * and fills in the drone and stage thumbnails and names, with the skip button hidden.
 * ShowSkipButton reveals the button later, and a click raises SkipButtonClickEvent.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

public class LevelLoadScreenController : BaseMonoBehaviour {

    public delegate void         SkipButtonClickEventHandler();
    /// <summary>
    /// The event is static, so one subscriber list serves every instance. The empty default
    /// delegate keeps it non-null, so a click with no subscribers does nothing.
    /// </summary>
    public static event          SkipButtonClickEventHandler SkipButtonClickEvent = delegate { };

    [SerializeField] TipsPanelController tipsPanelController = default;
    [SerializeField] List<Texture>       droneThumbs         = default;
    [SerializeField] RawImage            droneThumbImage     = default;
    [SerializeField] Text                droneTypeText       = default;
    [SerializeField] List<Texture>       stageThumbs         = default;
    [SerializeField] RawImage            stageThumbImage     = default;
    [SerializeField] Text                stageTypeText       = default;
    [SerializeField] Button              skipButton          = default;

    public void Init(ContentData contentData) {
	base.Init();

	tipsPanelController.Init(contentData);

	skipButton.onClick.AddListener(() => {
	    SkipButtonClickEvent();
	});
    }
    public void Show(Level level) {
	base.Show();

	HideSkipButton();
	tipsPanelController.Show();

	// The enum's integer value indexes the list, so droneThumbs must follow the enum's order;
	// stageThumbs works the same way.
	droneThumbImage.texture = droneThumbs[(int)level.droneType];
	droneTypeText.text      = level.droneType.ToString().ToUpper();
	droneThumbImage.gameObject.SetActive(true);

	stageThumbImage.texture = stageThumbs[(int)level.stageType];
	stageTypeText.text      = level.stageType.ToString().ToUpper();
	stageThumbImage.gameObject.SetActive(true);
    }
    public override void Hide() {
	base.Hide();

	droneThumbImage.gameObject.SetActive(false);
	stageThumbImage.gameObject.SetActive(false);
    }

    public void ShowSkipButton() => skipButton.gameObject.SetActive(true);
    public void HideSkipButton() => skipButton.gameObject.SetActive(false);
}
