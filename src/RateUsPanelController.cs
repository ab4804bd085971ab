/*
 * Shows a prompt to rate the game or mail the publisher. Both buttons open the publisher's link,
 * mark the choice in the player's analytics data and save it before hiding. The button-free Init
 * wires the buttons. The two-argument Init supplies the data those buttons use and may set the
 * event prompt.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Asks the player to rate the game or mail the publisher. A prompt set for an event is shown on
/// the next garage visit.
/// </summary>
public class RateUsPanelController : BaseMonoBehaviour {

    [SerializeField] Button rateButton  = default;
    [SerializeField] Button mailButton  = default;
    [SerializeField] Button closeButton = default;

    PublisherData publisherData = default;
    PlayerData    playerData    = default;
    bool          hasEventPrompt;

    public bool HasEventPrompt => hasEventPrompt;

    public override void Init() {
	base.Init();

	rateButton.onClick.AddListener(() => {
	    Application.OpenURL(publisherData.googlePlayURL);
	    playerData.analyticsData.hasRatedUs = true;
	    PlayerDataService.SetPlayerData(playerData);
	    Hide();
	});
	mailButton.onClick.AddListener(() => {
	    Application.OpenURL(publisherData.mailUsURL);
	    playerData.analyticsData.hasMailedUs = true;
	    PlayerDataService.SetPlayerData(playerData);
	    Hide();
	});
	closeButton.onClick.AddListener(Hide);
    }

    public void Init(PublisherData publisherData, PlayerData playerData) {
	this.publisherData = publisherData;
	this.playerData    = playerData;

	if (playerData.analyticsData.IsRateUsPlay) {
	    SetEventPrompt();
	}
    }

    public void SetEventPrompt() {
	hasEventPrompt = true;
    }

    public override void Show() {
	// Because Show clears the flag, a set prompt stays pending only until the panel is next shown.
	hasEventPrompt = false;

	base.Show();
    }
}
