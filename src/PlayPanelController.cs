/*
 * Shows coins, remaining lives as icons, and a battery gauge for the current play. Show stores the
 * Play object and sizes the pool of life icons, and Update then redraws all three from that object
 * every frame.
 */
using System.Collections.Generic;
using System.Linq;

using UnityEngine;
using UnityEngine.UI;

public class PlayPanelController : BaseMonoBehaviour {

    [Header("PlayPanelController")]
    [SerializeField] DroneStatsPanelController droneStatsPanelController = default;
    [SerializeField] Text                   coinsText             = default;
    [SerializeField] GameObject             livesImagesPrefab     = default;
    [SerializeField] Image                  batteryImage          = default;
    [SerializeField] Color                  noBatteryColor        = default;
    Play play                    = default;
    List<GameObject> livesImages = new List<GameObject>();

    void Update() {
	if (play == null) {
	    return;
	}

	coinsText.text = play.coins.value.ToString();
	ShowLives(play.lives);
	ShowBattery();
    }

    public override void Init() {
	base.Init();

	// The prefab reference itself becomes the first icon in the pool, and clones are created under
	// its parent, so it has to be a scene object in the icons' container.
	livesImages.Add(livesImagesPrefab);
    }
    public override void Show() {
	if (!gameObject.activeInHierarchy) {
	    base.Show();
	}
    }

    public void Show(Play play) {
	Show();

	this.play = play;

	droneStatsPanelController.Show(play.droneStatsData);
	InstantiateLivesImages(play.lives);
    }

    void ShowLives(Stat lives) {
	for (int i = 0; i < livesImages.Count; i++) {
	    livesImages[i].SetActive(i < lives.value);
	}
    }
    void ShowBattery() {
	batteryImage.fillAmount = play.battery.value / play.battery.maxValue;
	// The gauge turns noBatteryColor at the same threshold that shows the extra battery video
	// button; with a threshold of 20, a percentage of 20 or less recolors it.
	batteryImage.color      = play.battery.CurrentPercentage <= Config.rulesData.batteryPercentageForRewardedVideo ? noBatteryColor : Color.white;
    }

    void InstantiateLivesImages(Stat lives) {
	if (livesImages != null && livesImages.Any()) {
	    livesImages.ForEach(lifeImage => {
		lifeImage.SetActive(false);
	    });
	}

	// The pool only grows. With 1 icon and 3 lives, it activates icon 0 and clones two more; later
	// calls with fewer lives leave the extra icons hidden.
	for (int i = 0; i < lives.value; i++) {
	    if (livesImages != null && livesImages.Count > i) {
		livesImages[i].SetActive(true);
	    } else {
		GameObject newlivesImage = Instantiate(livesImagesPrefab, livesImagesPrefab.transform.parent);
		livesImages.Add(newlivesImage);
		newlivesImage.SetActive(true);
	    }
	}
    }
}
