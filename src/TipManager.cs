/*
 * Shows a paged tip bubble while the game is paused. StartTip saves the time scale, sets it to 0
 * and shows the first text. Each EndTip call pages forward after a 0.2 second delay. After the
 * last text it restores time and hides itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class TipManager : MonoBehaviour {
	public string[] texts;
	public Text txt;
	public RectTransform bubble;
	public Animator bubbleAnim;
	public RectTransform button;

	private int currentText;

	float startTimeScale;

	public void StartTip (){
		startTimeScale = Time.timeScale;
		Time.timeScale = 0;
		currentText = 0;
		textChange ();
	}

	public void EndTip() {
		if (currentText >= texts.Length-1) {
			// In build index 1, time always resumes at 1 rather than at the saved scale.
			if (mSceneManager.getCurrentBuildIndex () == 1) {
				Time.timeScale = 1;
			} else {
				Time.timeScale = startTimeScale;
			}
			gameObject.SetActive (false);
		} else {
			currentText++;
			Invoker.InvokeDelayed (textChange,0.2f);
			bubbleAnim.gameObject.GetComponent<Animator> ().SetTrigger ("start");
		}
	}

	void textChange (){
		
			txt.text = texts [currentText];
			// Sizes the bubble by text length: a 65-character text gives 0.5. Because Mathf.Lerp
			// clamps, texts past 130 characters stop growing the bubble. The button shrinks as the
			// bubble gets taller.
			float max=texts [currentText].Length / 130f;
			bubble.anchorMax = new Vector2 (Mathf.Lerp(bubble.anchorMin.x,0.645f, max*1.33f)+0.35f, 0.25f + Mathf.Lerp (bubble.anchorMin.y, 0.7f, max));
			button.anchorMax = new Vector2 (button.anchorMax.x, 0.03f + 0.17f * (0.66f / (bubble.anchorMax.y - bubble.anchorMin.y)));
			button.anchorMin = new Vector2 (0.95f- 0.11f * (0.66f / (bubble.anchorMax.y - bubble.anchorMin.y)), button.anchorMin.y);

	}
}
