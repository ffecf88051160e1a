/*
 * Renders the hero preview and stores itself in the static instance field. Each render resets
 * scale and rotation, composes the child hero and moves its sprites into the UI sorting layer. Two
 * frames later it applies the set scale and a 180-degree Y turn with the set Z tilt.
 */
using System.Collections;
using UnityEngine;

public class HeroPreviewController : MonoBehaviour {

	public static HeroPreviewController instance;

	[SerializeField]
	private float scale;

	[SerializeField]
	private float zRotation;
	
	public void Awake() {
		instance = this;
		renderPreview();
	}

	public void renderPreview() {
		StartCoroutine(repositionRoutine());
	}

	private IEnumerator repositionRoutine() {
		transform.localScale = new Vector3(1, 1, 1);
		transform.localRotation = Quaternion.Euler(0, 0, 0);

		GetComponentInChildren<HeroComposer>().composeHero(false);

		foreach(SpriteRenderer spriteRenderer in GetComponentsInChildren<SpriteRenderer>()) {
			// E.g. order 5 becomes 1005; orders of 900 and above stay as they are.
			if(spriteRenderer.sortingOrder < 900) {
				spriteRenderer.sortingOrder += 1000;
			}
			spriteRenderer.sortingLayerName = "UI";
		}
		yield return null;
		yield return null;

		transform.localScale = new Vector3(scale, scale, 1);
		transform.localRotation = Quaternion.Euler(0, 180, zRotation);
	}
}
