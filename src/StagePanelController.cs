using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One stage in the stage selection; its select button raises the static event with its stage.
/// </summary>
public class StagePanelController : BaseMonoBehaviour {

    public delegate void SelectButtonClickEventHandler(StageType stageType);
    public static event SelectButtonClickEventHandler SelectButtonClickEvent = delegate { };

    [SerializeField] StageType stageType     = default;
    [SerializeField] Text      stageTypeText = default;
    [SerializeField] Button    selectButton  = default;

    public override void Init() {
	base.Init();

	selectButton.onClick.AddListener(() => {
	    SelectButtonClickEvent(stageType);
	});
    }

    public override void Show() {
	base.Show();

	stageTypeText.text = stageType.ToString().ToUpper();
    }
}
