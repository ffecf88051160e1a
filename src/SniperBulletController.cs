/*
 * Aimed bullet whose damage grows with the shooter's earlier successful hits and which reports
 * each enemy hit through a callback.
 */
using System;
using UnityEngine;

public class SniperBulletController : AimedUnitBulletController {
	[SerializeField]
	private float damageIncreasePerHit;

	private ushort successfulHits;
	private Action onEnemyHit;

	public void initializeSniperBullet(Transform start, ushort successfulHits, Action onEnemyHit) {
		this.successfulHits = successfulHits;
		this.onEnemyHit = onEnemyHit;
		initialize(start);
	}

	protected override void hit(mHealthCounter target) {
		// Damage 10, 3 hits and 0.1 per hit gives 13.
		target.getHit(getDamage() * (1 + successfulHits * damageIncreasePerHit));
		onEnemyHit();
	}
}
