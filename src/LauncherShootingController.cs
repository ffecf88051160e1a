/*
 * Drives a rocket launcher. Changes of target switch the animator's "shooting" flag, and
 * performShoot takes a rocket from the pool and guides it from shootPlace toward the current
 * target or its last known place. The pool is given modifyBullet, which writes damagePerSecond and
 * the enemy side onto a rocket, so both depend on setLevel and SetAsEnemy.
 */
using UnityEngine;

public class LauncherShootingController : mNetworkBehaviour, mNewShootTargetListener, ISetEnemy, Dieable, IUnitLevelScalable {
	private GameObject target;

	[SerializeField]
	private Animator animator;
	[SerializeField]
	private LauncherRocketController rocketPrefab;
	private BulletPool<LauncherRocketController> bulletPool;
	[SerializeField]
	private Transform shootPlace;
	private Vector2 targetPlace;

	protected bool isEnemy = false;
	protected float damagePerSecond;

	private void Reset() {
		animator = GetComponent<Animator>();
	}

	protected override void Awake() {
		base.Awake();
		bulletPool = new BulletPool<LauncherRocketController>(rocketPrefab, modifyBullet);
	}

	private void setShooting(bool on) {
		animator.SetBool("shooting", on);
	}

	public void performShoot() {
		if (target != null) {
			targetPlace = target.transform.position;
		}

		bulletPool.getBullet().initialiseGuidedBullet(shootPlace, target, targetPlace);
	}

	public void newTarget(mShootingTarget target) {
		if (target == null) {
			newTarget((GameObject)null);
		} else {
			newTarget(target.gameObject);
		}
	}

	public void newTarget(GameObject target) {
		if (target == null) {
			if (this.target != null) {
				// The lost target's position is kept, so a later performShoot still aims at where
				// it was.
				targetPlace = this.target.transform.position;
			}
			setShooting(false);
		} else {
			setShooting(true);
		}
		this.target = target;
	}

	public void changeTarget(GameObject target) {
		// Only active objects are accepted here, and unlike newTarget the shooting flag is left
		// unchanged.
		if (target != null && target.activeInHierarchy) {
			this.target = target;
		}
	}

	private void modifyBullet(LauncherRocketController bullet) {
		bullet.modifyBulletDamage(damagePerSecond);
		
		if (isEnemy) {
			ISetEnemy[] setters = bullet.gameObject.GetComponentsInChildren<ISetEnemy>(true);
			for (int i = 0; i < setters.Length; i++) {
				setters[i].SetAsEnemy();
			}
		}
	}

	public virtual void onDie(bool showAnimation = true) {
		setShooting(false);
	}

	public void onDieFinal() {
		enabled = false;
	}

	public void setLevel(int level) {
		Character character = GetComponent<Character>();
		// Ids above 199 are read from the equipment settings, and other ids from the unit
		// settings.
		if(character != null && character.getUnitId() > 199) {
			damagePerSecond = BaseSettings.getSettings().getEquipmentUnit(character.getUnitId()).getDamagePerSecond(level);
		} else if (character != null) {
			// The flag passed is true only when online and the host state differs from isEnemy.
			damagePerSecond = UnitsSettings.getUnit(character.getUnitId()).getDPS(level, (!OFFLINE_MODE && !(ConnectionController.getInstance().isHost() == isEnemy)));
		} else {
			// Without a Character the current value is scaled, so level 3 multiplies it by about
			// 1.1027, and each call compounds the factor.
			damagePerSecond *= Mathf.Pow(1.0501f, level - 1);
		}
	}

	public virtual void SetAsEnemy() {
		isEnemy = true;
	}
}
