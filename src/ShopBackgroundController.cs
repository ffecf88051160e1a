/*
 * Each LateUpdate sets Y to speed × the sum of the targets' Y positions, e.g. 0.5 × (2 + 4) = 3,
 * keeping X and zeroing Z.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopBackgroundController : MonoBehaviour {

	[SerializeField]
	private RectTransform[] targets;

	[SerializeField]
	private float speed = 0.5f;

	private void LateUpdate() {
		float y = 0;
		foreach(RectTransform target in targets) {
			y += target.position.y;
		}

		transform.position = new Vector3(transform.position.x, y * speed, 0);
	}

}
