/*
 * Drives the sniper's aiming animation from a UI slider. Each slider change sets the angle, turns
 * aiming on, records the angle with the tracker and restarts a one-second timer. FixedUpdate
 * counts that timer down and turns aiming off when it expires.
 */
using UnityEngine;
using UnityEngine.UI;

public class SniperAimingManager : MonoBehaviour {
	[SerializeField] private Slider aimSlider;

	// Cache components
	private Animator animator;
	private UnitPositionTracker tracker;
	
	// Timer stuff
	private float aimingTimeLeft;
	private bool isAiming;


	// Use this for initialization
	protected void Awake () {
		this.animator = this.GetComponent<Animator>();
		this.tracker = this.GetComponent<UnitPositionTracker>();
	}
	
	// When the slider value changes
	public void aimAngleChanged() {
		this.animator.SetFloat("aimingAngle", this.aimSlider.value);
		this.animator.SetBool("aiming", true);
		this.isAiming = true;
		this.aimingTimeLeft = 1.0f;
		tracker.addFloat(UnitPositionTracker.TrackedFloat.AimAngle, this.aimSlider.value);
	}

	// Fixed update for states
	protected void FixedUpdate() {
		if (this.isAiming) {
			this.aimingTimeLeft -= Time.fixedDeltaTime;
			// The timer must drop below zero, not just reach it, so at 50 fixed steps per second
			// aiming ends after about 51 steps.
			if (this.aimingTimeLeft < 0) {
				this.animator.SetBool("aiming", false);
				this.isAiming = false;
			}
		}
	}
}
