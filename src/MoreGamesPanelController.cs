using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One button a title of the publisher's, cloned from a template, each opening the title's link.
/// </summary>
public class MoreGamesPanelController : BaseMonoBehaviour {

    [SerializeField] Button titleButton = default;

    public override void Init() {
	base.Init();

	titleButton.gameObject.SetActive(false);
    }

    public void Init(List<TitleData> titlesData) {
	titlesData.ForEach(titleData => {
	    Button button = Instantiate(titleButton, titleButton.transform.parent);
	    button.name = titleData.name;
	    button.GetComponentInChildren<Text>(true).text = titleData.name.ToUpper();
	    button.onClick.AddListener(() => {
		Application.OpenURL(titleData.linkURL);
	    });
	    button.gameObject.SetActive(true);
	});
    }
}
