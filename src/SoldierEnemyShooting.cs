/*
 * Fires enemy bullets at a position handed in through shoot, which SoldierEnemyController calls.
 * While shooting, each physics step moves the animator's aimingAngle toward the target. Unless
 * shootAnim is set, it also runs timed bursts: one shot, then burstCount-1 more spaced by
 * secondShootInterval, repeating every shootInterval. With shootAnim, performShoot is the firing
 * path and can first freeze the animator for afterBurstWait. Bullets come from a BulletPool when
 * poolable, otherwise from Instantiate.
 */
using UnityEngine;

public class SoldierEnemyShooting : MonoBehaviour
{
    public GameObject bulletPrefab;
    private BulletPool bulletPool;
    public GameObject shootPlace;
    public bool poolable;
    public bool shooting;
    public float shootInterval;
    private Vector3 shootTarget;
    private Animator anim;
    private SoldierEnemyController cntrl;
    public bool aim = true;
    public bool teleportAim;
    public float teleportAimYOffset;
    public bool aimBullet = true;
    public float YAimCoef = 1f;
    public bool shootAnim;
    public int burstCount = 1;
    public float secondShootInterval;
    public float afterBurstWait;
    private float currentAnimWait;
    private int currentBurst;
    private float currentBurstTime;
    public bool adjustAimSlowly = true;
    public float adjustAimSpeed = 1f;
    public float aimRadius = 180f;
    private float nextShot;

    // Use this for initialization
    private void Start()
    {
        if (poolable)
            bulletPool = new BulletPool(bulletPrefab);
        if (GetComponent<Animator>())
            anim = GetComponent<Animator>();
        cntrl = GetComponent<SoldierEnemyController>();
        // Starts idle with a zero target.
        shoot(false, new Vector3(0f, 0f, 0f));
    }

    // Update is called once per frame
    private void FixedUpdate()
    {
        if (shooting)
        {
            if (aim)
                adjustAngle();
            if (!shootAnim)
                performShootEnemy();
        }

        // The animator stays frozen while this counts down. Once it reaches zero, speed is
        // restored and the delayed shot fires.
        if (currentAnimWait > 0f)
        {
            currentAnimWait -= Time.deltaTime;
            if (currentAnimWait <= 0f)
            {
                GetComponent<Animator>().speed = 1f;
                actualShoot();
            }
        }
    }

    public void shoot(bool on, Vector3 target)
    {
        shooting = on;
        shootTarget = target;
    }

    private void performShoot()
    {
        // No shot once the controller reports death.
        if (shootAnim && !cntrl.dead)
        {
            // The shot is deferred: the animator stops at speed 0 and FixedUpdate fires when
            // currentAnimWait runs out.
            if (afterBurstWait > 0f)
            {
                GetComponent<Animator>().speed = 0f;
                currentAnimWait = afterBurstWait;
                return;
            }

            actualShoot();
        }
    }

    private void performShootEnemy()
    {
        if (shooting)
        {
            // Example: burstCount 3, secondShootInterval 0.2 and shootInterval 2, first shot at
            // time 10. Later shots follow just after 10.2 and 10.4, and the next burst starts
            // after 12, each only while shooting stays on.
            if (nextShot < Time.time)
            {
                currentBurst = burstCount - 1;
                currentBurstTime = secondShootInterval + Time.time;
                nextShot = Time.time + shootInterval;
                actualShoot();
                return;
            }

            if (currentBurst > 0 && currentBurstTime < Time.time)
            {
                currentBurst--;
                currentBurstTime = secondShootInterval + Time.time;
                actualShoot();
            }
        }
    }

    private void actualShoot()
    {
        GameObject bullet;
        if (poolable)
            bullet = bulletPool.getBullet();
        else
            bullet = Instantiate(bulletPrefab);
        bullet.transform.position = shootPlace.transform.position;
        // The bullet copies the shooter's local rotation, including its facing yaw.
        bullet.transform.localEulerAngles = transform.localEulerAngles;
        // The modes are checked in order and only one applies. aimBullet gives the target to
        // BulletEnemyManager; otherwise aim copies shootPlace's world rotation; otherwise
        // teleportAim puts the bullet at the target, raised by teleportAimYOffset.
        if (aimBullet)
            bullet.GetComponent<BulletEnemyManager>().targetPlace = shootTarget;
        else if (aim && !aimBullet)
            bullet.transform.eulerAngles = shootPlace.transform.eulerAngles;
        else if (teleportAim)
            bullet.transform.position = new Vector3(shootTarget.x, shootTarget.y + teleportAimYOffset, 0f);

        if (poolable)
            foreach (InitiableB initiableB in bullet.GetComponents<InitiableB>()) 
                initiableB.InitB();
    }

    private void adjustAngle()
    {
        // Straight up gives 180, straight down 0, and left or right 90, so only the height of the
        // target matters, not its side.
        Vector3 direction = shootTarget - shootPlace.transform.position;
        direction.z = 0f;
        direction.Normalize();
        // The result lies in [90, 450) and is folded so that down maps to 0, horizontal to 90 and
        // up to 180.
        float angle = Quaternion.Euler(0f, 0f, Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg).eulerAngles.z + 90f;

        if (angle > 180f)
            angle -= (angle - 180f) * 2f;
        angle = Mathf.Abs(angle);
        // aimRadius scales the spread around horizontal: with 90, a target 45 degrees up (135)
        // becomes 90 + 45 / 0.5 = 180.
        angle = 90f + (angle - 90f) / (aimRadius / 180f);

        if (adjustAimSlowly)
        {
            float currentAim = anim.GetFloat("aimingAngle");
            // aimingAngle is angle / 180 and changes by at most adjustAimSpeed per second. Otherwise
            // it closes 10% of the gap each step.
            anim.SetFloat("aimingAngle", Mathf.Clamp(angle / 180f, currentAim - Time.fixedDeltaTime * adjustAimSpeed,
                currentAim + Time.fixedDeltaTime * adjustAimSpeed));
            return;
        }

        anim.SetFloat("aimingAngle",
            Mathf.Lerp(anim.GetFloat("aimingAngle"), angle / 180f, 0.1f));
    }

    public void stopShootAnim()
    {
    }

    public void stopShootIfNotShooting()
    {
    }

    public void minusAmmo()
    {
    }
}
