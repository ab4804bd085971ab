/*
 * Persists whether the privacy notice was accepted, as a PlayerPrefs string flag saved
 * immediately.
 */
using UnityEngine;

public class GDPRService
{
	private const string GDPR = "PrivacyAccepted";
	private const string TRUE = "true";

	public static bool GetPrivacyAccepted()
	{
		return PlayerPrefs.GetString(GDPR) == TRUE;
	}

	public static void SetPrivacyAccepted()
	{
		PlayerPrefs.SetString(GDPR, TRUE);
		PlayerPrefs.Save();
	}
}
