/*
 * Shows health by scaling the bar's x to the given fraction, where 1 is full; subclasses can
 * override both methods.
 */
using UnityEngine;

public class HealthBar : MonoBehaviour {

	public virtual void scaleBar(float percentage) {
		transform.localScale = new Vector3(percentage, 1f, 1f);
	}

	public virtual void show(bool on) {
		gameObject.SetActive(on);
	}
}
