using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The in-app store: one buy button an item, cloned from a template, each starting that product's
/// purchase.
/// </summary>
public class IAPMarketScreenController : BaseMonoBehaviour {

    public delegate void ReturnButtonClickEventHandler();
    public static event ReturnButtonClickEventHandler ReturnButtonClickEvent = delegate { };

    [SerializeField] PlayerPanelController playerPanelController = default;
    [SerializeField] Button                itemButton            = default;
    [SerializeField] Button                returnButton          = default;

    List<Button> itemButtons = new List<Button>();

    public override void Init() {
	base.Init();

	playerPanelController.Init();
	itemButton.gameObject.SetActive(false);
	returnButton.onClick.AddListener(() => {
	    ReturnButtonClickEvent();
	});
    }

    public void Show(Player player, List<CatalogIAPItem> iapItems) {
	base.Show();

	playerPanelController.Show(player);

	// Buttons are cloned once per item and their texts refreshed on every Show, so store prices
	// that arrived later are shown.
	for (int i = 0; i < iapItems.Count; i++) {
	    if (itemButtons.Count <= i) {
		itemButtons.Add(InstantiateItemButton(iapItems[i].id));
	    }

	    itemButtons[i].GetComponentInChildren<Text>(true).text =
		$"{iapItems[i].displayName.ToUpper()}  {iapItems[i].bundledCoins} COINS  {iapItems[i].storePrice.value / 100f:0.00}";
	}
    }

    Button InstantiateItemButton(string iapItemID) {
	Button button = Instantiate(itemButton, itemButton.transform.parent);
	button.name = iapItemID;
	button.onClick.AddListener(() => {
	    IAPSystem.Instance.Purchase(iapItemID);
	});
	button.gameObject.SetActive(true);
	return button;
    }
}
