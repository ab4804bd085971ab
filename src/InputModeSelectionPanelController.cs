using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One button an input mode, in the enum's order; a click hands the mode on and closes the panel.
/// </summary>
public class InputModeSelectionPanelController : BaseMonoBehaviour {

    [SerializeField] Text         currentInputModeText = default;
    [SerializeField] List<Button> inputModeButtons     = default;

    Action<InputMode> onSelected = default;

    public override void Init() {
	base.Init();

	for (int i = 0; i < inputModeButtons.Count; i++) {
	    InputMode inputMode = (InputMode)i;
	    inputModeButtons[i].onClick.AddListener(() => {
		Hide();
		onSelected(inputMode);
	    });
	}
    }

    public void Show(InputMode inputMode, Action<InputMode> onSelected) {
	base.Show();

	this.onSelected           = onSelected;
	currentInputModeText.text = inputMode.ToString().ToUpper();
    }
}
