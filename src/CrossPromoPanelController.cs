/*
 * Runs a cross-promotion panel. Init(data) starts one download per title and fills titleTextures
 * by list position. Show checks the session and play thresholds and this instance's prompt cap,
 * then a coroutine waits for every texture, picks a random title and shows it through the title
 * panel with the navigation buttons. The left and right buttons cycle the shared index with
 * wraparound, and the return button hides everything. Init() wires the buttons, and Init(data)
 * must run before Show because Show reads crossPromoPanelData.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class CrossPromoPanelController : BaseMonoBehaviour
{
    [SerializeField] private CrossPromoTitlePanelController crossPromoTitlePanelController;

    [SerializeField] private Button leftButton;
    [SerializeField] private Button rightButton;
    [SerializeField] private Button returnButton;

    private Texture[] titleTextures;
    private CrossPromoPanelData crossPromoPanelData;

    private int currentCrossPromoTitleIndex;
    private int totalPrompts;

    /// <summary>
    /// Prepares the title panel, registers the three button handlers and leaves the buttons hidden
    /// until a title is shown.
    /// </summary>
    public override void Init()
    {
        crossPromoTitlePanelController.Init();
        InitNavigationButtons();
    }

    public void Init(CrossPromoPanelData crossPromoPanelData)
    {
        this.crossPromoPanelData = crossPromoPanelData;
        // One slot per title, each null until its download completes; the show routine treats any
        // null slot as still loading.
        titleTextures = new Texture[crossPromoPanelData.titlesData.Count];

        crossPromoPanelData.titlesData.ForEach((data) => {
            StartCoroutine(TitleTextureInitRoutine(data));
        });
    }

    public void Show(AnalyticsData analyticsData, Session session)
    {
        if (!ShouldShow(analyticsData, session.totalPlays)) return;

        // Counted only after ShouldShow passes, so the cap in IsNotMaxPrompts limits prompts
        // actually shown by this instance.
        totalPrompts++;
        if (crossPromoPanelData.titlesData.Any()) StartCoroutine(ShowCrossPromoTitlePanelRoutine());
    }

    public override void Hide()
    {
        crossPromoTitlePanelController.Hide();
        HideNavigationButtons();
    }

    public void OnLeftButtonClick()
    {
        // Wraps to the last title: with 4 titles, index 0 becomes 3.
        currentCrossPromoTitleIndex = currentCrossPromoTitleIndex >= 1
            ? currentCrossPromoTitleIndex - 1
            : crossPromoPanelData.titlesData.Count - 1;

        ShowCrossPromoTitlePanelController();
    }

    public void OnRightButtonClick()
    {
        // Wraps to the first title: with 4 titles, index 3 becomes 0.
        currentCrossPromoTitleIndex = currentCrossPromoTitleIndex < crossPromoPanelData.titlesData.Count - 1
            ? currentCrossPromoTitleIndex + 1
            : 0;

        ShowCrossPromoTitlePanelController();
    }

    public IEnumerator ShowCrossPromoTitlePanelRoutine()
    {
        // Polls every 0.1 seconds until every slot in titleTextures holds a texture.
        while (titleTextures.Any(texture => texture == null)) { yield return new WaitForSeconds(0.1f); }

        SetInitialTitleIndex();
        ShowCrossPromoTitlePanelController();
        ShowNavigationButtons();
    }

    public void ShowCrossPromoTitlePanelController()
    {
        Texture texture = titleTextures[currentCrossPromoTitleIndex];
        crossPromoTitlePanelController.Show(crossPromoPanelData.titlesData[currentCrossPromoTitleIndex], texture);
    }

    private void InitNavigationButtons()
    {
        leftButton.onClick.AddListener(OnLeftButtonClick);
        rightButton.onClick.AddListener(OnRightButtonClick);
        returnButton.onClick.AddListener(Hide);

        HideNavigationButtons();
    }

    private void ShowNavigationButtons()
    {
        // The arrows appear only when there is more than one title to cycle through.
        leftButton.gameObject.SetActive(crossPromoPanelData.titlesData.Count > 1);
        rightButton.gameObject.SetActive(crossPromoPanelData.titlesData.Count > 1);
        returnButton.gameObject.SetActive(true);
    }

    private void HideNavigationButtons()
    {
        leftButton.gameObject.SetActive(false);
        rightButton.gameObject.SetActive(false);
        returnButton.gameObject.SetActive(false);
    }

    private void SetInitialTitleIndex()
    {
        // Integer Random.Range excludes its max, so with 3 titles the index is 0, 1 or 2.
        currentCrossPromoTitleIndex = Random.Range(0, crossPromoPanelData.titlesData.Count());
    }

    private IEnumerator TitleTextureInitRoutine(TitleData titleData)
    {
        WWW www = new WWW(titleData.imageURL);

        yield return www;
        // Downloads can finish in any order, so the slot is found by the title's position in the
        // list, not by when it finished.
        titleTextures[crossPromoPanelData.titlesData.IndexOf(titleData)] = www.texture;
        www.Dispose();
    }

    private bool ShouldShow(AnalyticsData analyticsData, int sessionTotalPlays)
    {
        if (IsPlayToShow(analyticsData, sessionTotalPlays) && IsNotMaxPrompts()) return true;
        return false;
    }

    private bool IsPlayToShow(AnalyticsData analyticsData, int sessionTotalPlays)
    {
        // Either threshold is enough: with initialSession 3 and initialPlay 5, a first session
        // (totalSessions 1) still shows once it reaches 5 plays.
        if (analyticsData.totalSessions >= crossPromoPanelData.initialSession) return true;
        if (sessionTotalPlays >= crossPromoPanelData.initialPlay) return true;

        return false;
    }

    private bool IsNotMaxPrompts()
    {
        // A maxSessionPrompts of 0 means no cap; with 2, prompts pass while totalPrompts is 0 or
        // 1.
        return totalPrompts < crossPromoPanelData.maxSessionPrompts || crossPromoPanelData.maxSessionPrompts == 0;
    }
}
