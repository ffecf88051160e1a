/*
 * Throws a dropped gun with a preset velocity and spin at start, then after seven seconds freezes
 * it as kinematic with its collider off.
 */
using UnityEngine;

public class SniperDropgunController : MonoBehaviour {

	public float initSpeedX;
	public float initSpeedY;

	// Use this for initialization
	void Start () {
		this.GetComponent<Rigidbody2D>().velocity = new Vector2(initSpeedX, initSpeedY);
		this.GetComponent<Rigidbody2D>().angularVelocity = 40.0f;

		Invoke("disable", 7.0f);
	}

	private void disable() {
		this.GetComponent<Rigidbody2D>().isKinematic = true;
		this.GetComponent<Collider2D>().enabled = false;
	}
}
