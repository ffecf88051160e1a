/*
 * Sniper version of the aimed, cooldowned shooter: each bullet gets the count of earlier hits and
 * a callback that raises that count.
 */
using UnityEngine;

public class SniperUnitShootingController : mAimedCooldownedShootingManager {

	private ushort successfulHits;

	protected override void Awake()
	{
		base.Awake();
		successfulHits = 0;
	}

	public override void shoot (bool on)
	{
		if(on){
			base.shoot (on);
		}
		else{
			// Turning off only clears the animator flag; the base handling is used just for
			// turning on.
			animator.SetBool("shooting", false);
		}
	}

	public void stopShootIfNotShooting(){
		shoot(false);
	}

	public override void performShoot ()
	{
		SniperBulletController bullet = (SniperBulletController)bulletPool.getBullet();
		bullet.initializeSniperBullet(shootplace,successfulHits,enemyHit);
	}

	private void enemyHit(){
		successfulHits++;
	}

	public void minusAmmo(){
	}
}
