/*
 * On Awake, if the object has a ParticleSystem, its renderer gets the configured sorting layer and
 * order.
 */
using UnityEngine;

public class LayoutSetter : MonoBehaviour {
	public int sortingOrder;
	public string layout = "bullet";

	void Awake () {
		if (GetComponent<ParticleSystem> ()) {
			GetComponent<ParticleSystem> ().GetComponent<Renderer> ().sortingLayerName = layout;
			GetComponent<ParticleSystem> ().GetComponent<Renderer> ().sortingOrder = sortingOrder;
		}
	}
}
