/*
 * Animates a UI Text counting from one integer to another over a duration in unscaled time.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class NumberTextIncrementer : MonoBehaviour
{
	public void incrementText(int from, int to, float duration)
	{
		StopAllCoroutines();
		StartCoroutine(incrementRoutine(from, to, duration));
	}

	private IEnumerator incrementRoutine(int from, int to, float duration)
	{
		Text text = GetComponent<Text>();
		float elapsed = 0;
		while (elapsed < duration)
		{
			// Truncated interpolation: 0 to 100 over 2 s shows 50 at 1 s; the final line writes
			// the exact target.
			text.text = "" + (int)Mathf.Lerp(from, to, elapsed / duration);
			yield return null;
			elapsed += Time.unscaledDeltaTime;
		}
		text.text = "" + to;
	}
}
