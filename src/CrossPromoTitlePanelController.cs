/*
 * Shows one promoted title's upper-cased name and image, and opens its link when the title or
 * download button is clicked, using the TitleData stored by the latest Show call.
 */
using UnityEngine;
using UnityEngine.UI;

public class CrossPromoTitlePanelController : BaseMonoBehaviour
{
    [SerializeField] private Text titleText;
    [SerializeField] private RawImage titleImage;
    [SerializeField] private Button titleButton;
    [SerializeField] private Button downloadButton;

    private TitleData titleData;

    public void Show(TitleData titleData, Texture texture)
    {
        Show();

        this.titleData = titleData;

        titleText.text = titleData.name.ToUpper();
        titleImage.texture = texture;

        // Removing the handler before adding it keeps one handler per button however often Show
        // runs.
        titleButton.onClick.RemoveListener(OpenTitleURL);
        titleButton.onClick.AddListener(OpenTitleURL);

        downloadButton.onClick.RemoveListener(OpenTitleURL);
        downloadButton.onClick.AddListener(OpenTitleURL);
    }

    public void OpenTitleURL()
    {
        Application.OpenURL(titleData.linkURL);
    }
}
