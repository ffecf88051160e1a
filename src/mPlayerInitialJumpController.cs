/*
 * Gives the body an upward velocity of speed once on Start, keeping its horizontal velocity.
 */
using UnityEngine;

public class mPlayerInitialJumpController : MonoBehaviour {

    [SerializeField]
    private float speed;

	// Use this for initialization
	void Start () {
        GetComponent<Rigidbody2D>().velocity = new Vector2(GetComponent<Rigidbody2D>().velocity.x, speed);
	}
}
