/*
 * Shows a random tip on each Show, and no tip id repeats until every tip has been shown once.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

public class TipsPanelController : BaseMonoBehaviour {

    const string TIP_MARK = ">> ";

    [SerializeField] Text     tipText     = default;
    [SerializeField] ContentData contentData = default;

    List<string> shownTips = new List<string>();

    public void Init(ContentData contentData) {
	this.contentData = contentData;
    }
    public override void Show() {
	tipText.text = TIP_MARK + contentData.tips[GetRandomTipIndex()].content;
    }

    int GetRandomTipIndex() {
	// Once the number of recorded ids reaches the number of tips, the record clears and a new
	// round starts.
	if (shownTips.Count >= contentData.tips.Count) {
	    shownTips.Clear();
	}

	int randomTipIndex = UnityEngine.Random.Range(0, contentData.tips.Count);
	// Steps forward from the random start and wraps around: with 4 tips, a start of 2, and the ids
	// at 2 and 3 already shown, it lands on 0.
	while (shownTips.Contains(contentData.tips[randomTipIndex].id)) {
	    randomTipIndex = (randomTipIndex + 1) % contentData.tips.Count;
	}
	shownTips.Add(contentData.tips[randomTipIndex].id);

	return randomTipIndex;
    }
}
