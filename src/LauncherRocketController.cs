/*
 * Steers a fired rocket each physics step toward a target object, or toward the last known point
 * once that object is gone or inactive, and makes it impact on arrival.
 */
using UnityEngine;

public class LauncherRocketController : UnitBulletController {
	[SerializeField]
	private float speed;

	private GameObject target;
	private Vector2 targetPlace;

	public void initialiseGuidedBullet(Transform start, GameObject target, Vector2 targetPlace) {
		initialize(start);
		this.target = target;
		this.targetPlace = targetPlace;
	}

	private void FixedUpdate() {
		if (impacted) return;

		if (target != null && target.activeInHierarchy) {
			targetPlace = target.transform.position;
		}
		Vector2 place = transform.position;
		Vector2 direction = targetPlace - place;
		// When the remaining distance fits in one step, the rocket snaps to the point instead of
		// overshooting; speed 10 with a 0.02 s step gives 0.2 units.
		if (direction.magnitude <= speed * Time.fixedDeltaTime) {
			transform.position = targetPlace;
			impact();
			return;
		}
		getBody().velocity = direction.normalized * speed;
		transform.rotation = Quaternion.Euler(0, 0, Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg);
	}
}
