/*
 * When anything enters its trigger, the mine activates its bomb, initializes it at the bomb's own
 * transform and applies the damage from setLevel. It then turns off its collider so it triggers
 * once, and dies.
 */
using UnityEngine;

public class LandmineExplosionController : MonoBehaviour, IUnitLevelScalable {
	[SerializeField]
	private UnitBulletController bomb;

	private float damage;

	private void OnTriggerEnter2D(Collider2D collision) {
		bomb.gameObject.SetActive(true);
		bomb.initialize(bomb.transform);
		bomb.modifyBulletDamage(damage);

		GetComponent<Collider2D>().enabled = false;
		die();
	}

	public void setLevel(int level) {
		if (GetComponent<Character>() != null) {
			damage = BaseSettings.getSettings().getEquipmentUnit(GetComponent<Character>().getUnitId()).getDamagePerSecond(level);
		} else {
			// Without a Character, damage grows by 5.01% per level: level 1 gives 1 and level 2
			// gives 1.0501.
			damage = Mathf.Pow(1.0501f, level - 1);
		}
	}

	protected virtual void die() {
		foreach(Dieable dieable in GetComponents<Dieable>()) {
			dieable.onDie(true);
		}

		// The final death step runs 2 seconds after the onDie callbacks.
		Invoke("diedFinal", 2);
	}

	protected virtual void diedFinal() {
		foreach (Dieable dieable in GetComponents<Dieable>()) {
			dieable.onDieFinal();
		}
	}
}
