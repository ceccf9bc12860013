/*
 * Shows a title and a message in a popup after delay seconds, then hides it duration seconds
 * later. ShowPopup finds the first active UIPopup and stops its coroutines before starting a new
 * one, so a newer call replaces a popup that is still pending.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using LocalizationWizard;

/// <summary>
/// A message popup shown for a while.
/// </summary>
public class UIPopup : MonoBehaviour
{
	public GUIGroup popup;
	public Text title;
	public Text message;

	public static void ShowPopup(string titleId, string messageId, bool localize, float duration, float delay)
	{
		UIPopup instance = FindObjectOfType<UIPopup>();
		if (instance)
		{
			instance.StopAllCoroutines();
			instance.StartCoroutine(instance.Show(titleId, messageId, localize, duration, delay));
		}
	}

	IEnumerator Show(string titleId, string messageId, bool localize, float duration, float delay)
	{
		yield return new WaitForSeconds(delay);

		TextLocalizationManager localization = FindObjectOfType<TextLocalizationManager>();
		// With localize false, the ids are shown as the texts themselves.
		title.text = localize ? localization.GetValue(titleId) : titleId;
		message.text = localize ? localization.GetValue(messageId) : messageId;
		popup.Show();

		yield return new WaitForSeconds(duration);
		popup.Hide();
	}
}
