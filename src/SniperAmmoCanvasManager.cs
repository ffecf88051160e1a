/*
 * Keeps the ammo canvas at zero world rotation on every physics step, whatever its parent's
 * rotation.
 */
using UnityEngine;

public class SniperAmmoCanvasManager : MonoBehaviour {
	
	private RectTransform rect;

	void Awake() {
		this.rect = this.GetComponent<RectTransform>();
	}

	void FixedUpdate() {
		this.rect.rotation = Quaternion.Euler(0, 0, 0);
	}

}
