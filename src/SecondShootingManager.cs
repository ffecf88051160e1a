/*
 * Fires bullets from a pool at shootPlace. Awake builds the pool from the prefab, and each
 * performShootTwo call takes a pooled bullet and copies shootPlace's position and rotation onto
 * it.
 */
using UnityEngine;

public class SecondShootingManager : MonoBehaviour {

    [SerializeField]
    private GameObject bulletPrefab;
    [SerializeField]
    private Transform shootPlace;
    private BulletPool bulletPool;

    public void Awake() {
        bulletPool = new BulletPool(bulletPrefab);
    }

	public void performShootTwo () {
        GameObject bullet = bulletPool.getBullet();

        bullet.transform.position = shootPlace.transform.position;
		bullet.transform.eulerAngles = shootPlace.transform.eulerAngles;
		// Every InitiableB component is initialised only after placement, so InitB sees the bullet
		// already at the shot pose.
		foreach (InitiableB ininit in bullet.GetComponents<InitiableB>()) {
			ininit.InitB ();
		}
	}
}
