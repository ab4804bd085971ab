/*
 * Shows the finished level's stage name and the player's coins. Its two buttons raise static
 * events that carry no data, so subscribers decide what setup and play again mean. Init prepares
 * the stats panel and attaches the listeners, and must run once before Show or any click.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Level complete: the stage and the player's coins, with buttons back to the garage or to play
/// again.
/// </summary>
public class LevelCompleteScreenController : BaseMonoBehaviour {

    public delegate void SetupButtonClickEventHandler();
    public static event SetupButtonClickEventHandler SetupButtonClickEvent = delegate { };

    public delegate void PlayAgainButtonClickEventHandler();
    public static event PlayAgainButtonClickEventHandler PlayAgainButtonClickEvent = delegate { };

    [SerializeField] Text                 stageTypeText        = default;
    [SerializeField] StatsPanelController statsPanelController = default;
    [SerializeField] Button               setupButton          = default;
    [SerializeField] Button               playAgainButton      = default;

    public override void Init() {
	base.Init();

	// The stats panel is initialised here, since this screen owns it.
	statsPanelController.Init();
	setupButton.onClick.AddListener(() => {
	    SetupButtonClickEvent();
	});
	playAgainButton.onClick.AddListener(() => {
	    PlayAgainButtonClickEvent();
	});
    }

    public void Show(Level level, Player player) {
	base.Show();

	stageTypeText.text = level.stageType.ToString().ToUpper();
	// Only the coins reach the stats panel; the level supplies just the stage name.
	statsPanelController.Show(player.coins);
    }
}
