using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The player's coins, kept current every frame, and a button to the in-app store.
/// </summary>
public class PlayerPanelController : BaseMonoBehaviour {

    public delegate void IAPMarketButtonClickEventHandler();
    public static event IAPMarketButtonClickEventHandler IAPMarketButtonClickEvent = delegate { };

    [SerializeField] Text   coinsText       = default;
    [SerializeField] Button iapMarketButton = default;

    /// <summary>
    /// Null until Show, which keeps Update idle.
    /// </summary>
    Player player = default;

    void Update() {
	if (player == null) {
	    return;
	}

	coinsText.text = player.coins.value.ToString();
    }

    public override void Init() {
	base.Init();

	iapMarketButton.onClick.AddListener(() => {
	    IAPMarketButtonClickEvent();
	});
    }

    public void Show(Player player) {
	base.Show();

	this.player = player;
    }
}
