/*
 * Gives the unit a second gun, with its own bullet prefab, pool and shooting point.
 */
using UnityEngine;

public class JuggernautShootingController : mUnitShootingManager
{
    [SerializeField] private Transform secondShootplace;
    [SerializeField] private AimedUnitBulletController secondBulletPrefab;
    
    private BulletPool<UnitBulletController> secondBulletPool;

    protected override void Awake()
    {
        base.Awake();
        secondBulletPool = new BulletPool<UnitBulletController>(secondBulletPrefab, null);
    }

    public void performShootTwo()
    {
        // Fires one second-gun bullet, taken from its pool, from the second shooting point.
        secondBulletPool.getBullet().initialize(secondShootplace);
    }
}
