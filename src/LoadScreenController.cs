/*
 * Boot screen that loads build index 1 in the background while asking for privacy consent.
 * Activation of that scene is held back until loading is nearly done and consent exists. Consent
 * is either stored from an earlier run or given now with the accept button, which persists it.
 */
#pragma warning disable 649

using System.Collections;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LoadScreenController : BaseMonoBehaviour {
	private const string PRIVACY_URL = "http://publisher.example/privacy.html";

	[SerializeField] private LoaderController loaderController;
	[SerializeField] private GameObject privacyPanel;
	[SerializeField] private Button linkButton;
	[SerializeField] private Button acceptButton;

	private bool accepted;


	private void Awake () {
		linkButton.onClick.AddListener (delegate {
			Application.OpenURL (PRIVACY_URL);
			Debug.LogWarning ("linkButton.onClick");
		});

		acceptButton.onClick.AddListener (delegate {
			privacyPanel.gameObject.SetActive (false);
			GDPRService.SetPrivacyAccepted ();
			accepted = true;
			Debug.LogWarning ("acceptButton.onClick");
		});
	}

	private void Start () {
		StartCoroutine (PrivacyPanelRoutine ());
		StartCoroutine (LoadSceneRoutine ());
		loaderController.Show ();
	}

	private IEnumerator LoadSceneRoutine () {
		yield return new WaitForSeconds (0.1f);

		AsyncOperation async = SceneManager.LoadSceneAsync (1);
		async.allowSceneActivation = false;

		// With activation disabled, Unity stops progress at 0.9, so this loop waits for the
		// background load and for acceptance together.
		while (async.progress < 0.9f || !accepted) {
			yield return new WaitForSeconds (Time.deltaTime);
		}

		async.allowSceneActivation = true;
	}

	private IEnumerator PrivacyPanelRoutine () {
		// Runs to its first yield inside Start, so accepted is set before the load loop checks it.
		// The panel appears after one second, and only if consent was never stored.
		accepted = GDPRService.GetPrivacyAccepted ();
		privacyPanel.SetActive (false);

		yield return new WaitForSeconds (1f);

		privacyPanel.SetActive (!GDPRService.GetPrivacyAccepted ());
	}
}
