/*
 * On Start, moves the panel to world position (0, -9999, 0).
 */
using UnityEngine;

public class mShopItemsPanelController : MonoBehaviour {

	private void Start() {
		GetComponent<RectTransform>().position = new Vector3(0, -9999, 0);
	}
}
