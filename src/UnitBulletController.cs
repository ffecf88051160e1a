/*
 * Base bullet: placed at a start transform on initialize, damages any mHealthCounter it touches,
 * then notifies impact listeners and deactivates itself.
 */
using UnityEngine;

public class UnitBulletController : MonoBehaviour {
	[SerializeField]
	private float damage;

	protected bool impacted;
	private Rigidbody2D body;

	protected virtual void Awake() {
		body = GetComponent<Rigidbody2D>();
	}

	public Rigidbody2D getBody() {
		return body;
	}

	public virtual void initialize(Transform start) {
		// Clearing impacted lets a used bullet fire again; while it is set, trigger contacts are
		// ignored.
		impacted = false;
		transform.position = start.position;
		transform.rotation = start.rotation;

		foreach (mBulletInitializeListener listener in GetComponents<mBulletInitializeListener>()) {
			listener.initialize();
		}
	}

	public void modifyBulletDamage(float modifier) {
		// Modifiers compound: 10 damage modified by 1.5 twice becomes 22.5.
		damage *= modifier;
	}

	public virtual void modifyBulletRange(float modifier) {
	}

	protected float getDamage() {
		return damage;
	}

	private void OnTriggerEnter2D(Collider2D other) {
		if (impacted) return;

		mHealthCounter target = other.gameObject.GetComponent<mHealthCounter>();
		if (target != null) {
			hit(target);
		}
		// Any trigger contact ends the bullet, even one without a health counter.
		impact();
	}

	protected virtual void hit(mHealthCounter target) {
		target.getHit(damage);
	}

	public virtual void impact() {
		impacted = true;

		foreach (mBulletImpactListener listener in GetComponents<mBulletImpactListener>()) {
			listener.impact();
		}
		gameObject.SetActive(false);
	}
}
