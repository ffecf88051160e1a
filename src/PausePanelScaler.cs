/*
 * Centres the panel horizontally with width equal to anchor height × screen height/width × 2.6.
 * For example, height 0.3 on a 1920×1080 landscape screen gives about 0.44, so the anchors span
 * 0.28 to 0.72.
 */
using UnityEngine;

public class PausePanelScaler : MonoBehaviour {

	void Awake () {
		float optimalSize = GetComponent<RectTransform> ().anchorMax.y - GetComponent<RectTransform> ().anchorMin.y;
		optimalSize *= ((float)Screen.height / Screen.width);
		optimalSize *= 2.6f;
		GetComponent <RectTransform> ().anchorMin = new Vector2(0.5f-optimalSize/2, GetComponent <RectTransform> ().anchorMin.y);
		GetComponent <RectTransform> ().anchorMax = new Vector2(0.5f+optimalSize/2, GetComponent <RectTransform> ().anchorMax.y);
	}
}
