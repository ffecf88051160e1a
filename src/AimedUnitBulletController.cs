/*
 * Moves a bullet in a straight line along its transform's right direction at a set speed. It calls
 * impact once the bullet is farther than maxDistance from where initialize left it.
 */
using UnityEngine;

public class AimedUnitBulletController : UnitBulletController {
	[SerializeField]
	protected float speed;
	[SerializeField]
	protected float maxDistance;

	private Vector3 startPlace;

	public override void initialize(Transform start) {
		base.initialize(start);

		Vector2 velocity = new Vector2(transform.right.x, transform.right.y);
		velocity *= speed;
		getBody().velocity = velocity;

		startPlace = transform.position;
	}

	protected virtual void FixedUpdate() {
		if (impacted) return;

		checkMaxDistance();
	}

	protected virtual void checkMaxDistance() {
		// This is the straight-line distance in the XY plane. For example, a bullet that moved 3
		// across and 4 up is 5 away, so with a maxDistance of 4 it impacts.
		float distance = Mathf.Pow(transform.position.x - startPlace.x, 2) + Mathf.Pow(transform.position.y - startPlace.y, 2);
		distance = Mathf.Sqrt(distance);

		if (distance > maxDistance) {
			impact();
		}
	}

	public override void modifyBulletRange(float modifier) {
		maxDistance *= modifier;
	}


}
