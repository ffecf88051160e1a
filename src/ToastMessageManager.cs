/*
 * Creates its own canvas and text on Awake and shows one message at a time for two unscaled
 * seconds.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ToastMessageManager : Singleton<ToastMessageManager>
{
	private const float SHOW_TIME = 2f;

	private Text messageText;

	private void Awake()
	{
		gameObject.AddComponent<Canvas>();
		messageText = gameObject.AddComponent<Text>();
		messageText.enabled = false;
	}

	public static void showMessage(string message)
	{
		Instance.show(message);
	}

	private void show(string message)
	{
		// Stopping the pending hide lets a new message stay the full two seconds instead of
		// vanishing with the old timer.
		StopAllCoroutines();
		messageText.text = message;
		messageText.enabled = true;
		StartCoroutine(hideRoutine());
	}

	private IEnumerator hideRoutine()
	{
		yield return new WaitForSecondsRealtime(SHOW_TIME);
		messageText.enabled = false;
	}
}
