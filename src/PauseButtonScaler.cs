/*
 * Sets the left anchor from the button's anchor height, scaled by screen height over width and by
 * the parent's span above its bottom anchor. The right edge stays fixed.
 */
using UnityEngine;

public class PauseButtonScaler : MonoBehaviour {

	void Awake () {
		float optimalSize = GetComponent<RectTransform> ().anchorMax.y - GetComponent<RectTransform> ().anchorMin.y;
		optimalSize *= ((float)Screen.height*(1 - transform.parent.GetComponent<RectTransform> ().anchorMin.y ) / Screen.width);
		GetComponent <RectTransform> ().anchorMin = new Vector2(GetComponent <RectTransform> ().anchorMax.x - optimalSize, GetComponent <RectTransform> ().anchorMin.y);
	}
}
