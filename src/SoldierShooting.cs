/*
 * Handles shooting for both the player and ally clones, chosen by isPlayer. shoot and shootOnce
 * drive the animator's shooting bool or trigger, and performShoot spawns the bullet, limited by
 * shootInterval and aimed by shootPlace or the owner's facing. For the player, each start, stop
 * and single shot is recorded to UnitPositionTracker. shootOnce can also start a cooldown shown on
 * a UI Image, whose parent Button stays disabled until FixedUpdate ends the cooldown.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoldierShooting : MonoBehaviour
{
    public GameObject bulletPrefab;
    private BulletPool bulletPool;
    public GameObject shootPlace;
    public bool setDirection = true;
    public bool poolable;
    public bool isPlayer;
    public bool shooting;
    public float shootInterval;
    private float nextShot;
    public bool setRotation;
    public bool animatorFireCondition;
    public bool dontSetShootingAnimOff;
    public string animatorFireConditionID;
    public bool showCooldown;
    public Image cooldownGraphics;
    public float cooldownTime;
    private float currentCooldown;
    private bool onCooldown;
    private SoldierAllyController ally;
    private SoldierMovement plr;
    private Animator anim;
    public bool alive = true;
    public bool canShoot = true;

    public void Awake()
    {
        if (poolable)
            bulletPool = new BulletPool(bulletPrefab);
    }

    // Use this for initialization
    private void Start()
    {
        // Only the matching owner is fetched, ally for clones and plr for the player, and
        // performShoot reads facingRight from that one.
        if (!isPlayer)
            ally = GetComponent<SoldierAllyController>();
        else
            plr = GetComponent<SoldierMovement>();
        anim = GetComponent<Animator>();
    }

    private void FixedUpdate()
    {
        if (onCooldown)
        {
            currentCooldown -= Time.fixedDeltaTime;
            if (currentCooldown > 0f)
            {
                // Fill rises from 0 to 1: with cooldownTime 4 and 1 left, it shows 0.75.
                cooldownGraphics.fillAmount = 1f - currentCooldown / cooldownTime;
                return;
            }

            onCooldown = false;
            cooldownGraphics.fillAmount = 1f;
            cooldownGraphics.gameObject.transform.parent.gameObject.GetComponent<Button>().interactable = true;
        }
    }

    public void shoot(bool on)
    {
        if (!alive)
            return;
        if (!canShoot)
            return;
        // With animatorFireCondition, off requests are ignored, so shooting ends here only through
        // stopShootAnim.
        if (animatorFireCondition && !on)
            return;
        shooting = on;
        // With dontSetShootingAnimOff, stopping leaves the animator bool on while shooting becomes
        // false; stopShootIfNotShooting can clear it later.
        if (!dontSetShootingAnimOff || on)
            anim.SetBool("shooting", on);
        if (isPlayer && on)
            GetComponent<UnitPositionTracker>().addAction(unitActions.startShoot);
        else if (isPlayer && !on)
            GetComponent<UnitPositionTracker>().addAction(unitActions.stopShoot);
    }

    public void stopShootAnim()
    {
        shooting = false;
        anim.SetBool("shooting", false);
    }

    public void stopShootIfNotShooting()
    {
        if (!shooting)
            anim.SetBool("shooting", false);
    }

    public void shootOnce()
    {
        if (!alive)
            return;
        if (!canShoot)
            return;
        anim.SetTrigger("shooting");
        if (!isPlayer) return;
        GetComponent<UnitPositionTracker>().addAction(unitActions.shootOnce);
        if (!showCooldown) return;
        currentCooldown = cooldownTime;
        cooldownGraphics.fillAmount = 0f;
        cooldownGraphics.gameObject.transform.parent.gameObject.GetComponent<Button>().interactable = false;
        onCooldown = true;
    }

    public void performShoot()
    {
        // In animator-fired mode, a shot while mortarShooting is on or shooting is off freezes the
        // animator at speed 0 and records that for clones instead of firing.
        if (animatorFireCondition)
            if (GetComponent<Animator>().GetBool("mortarShooting") || !GetComponent<Animator>().GetBool("shooting"))
            {
                GetComponent<Animator>().speed = 0f;
                GetComponent<UnitPositionTracker>().addFloat(unitActions.speedChange, 0f);
                return;
            }

        // Rate limit: after a shot at time 5 with interval 0.3, calls do nothing until time passes
        // 5.3.
        if (nextShot >= Time.time) return;
        nextShot = Time.time + shootInterval;
        GameObject bullet;
        if (poolable)
            bullet = bulletPool.getBullet();
        else
            bullet = Instantiate(bulletPrefab);
        bullet.transform.position = shootPlace.transform.position;
        // setRotation copies shootPlace's world rotation. Otherwise setDirection sets only y, to 0
        // or 180 from the owner's facing, and keeps x and z.
        if (setRotation)
            bullet.transform.eulerAngles = shootPlace.transform.eulerAngles;
        else if (setDirection)
        {
            if (!isPlayer)
            {
                if (ally.facingRight)
                    bullet.transform.localEulerAngles = new Vector3(bullet.transform.localEulerAngles.x, 0f,
                        bullet.transform.localEulerAngles.z);
                else
                    bullet.transform.localEulerAngles = new Vector3(bullet.transform.localEulerAngles.x, 180f,
                        bullet.transform.localEulerAngles.z);
            }
            else
            {
                if (plr.facingRight)
                    bullet.transform.localEulerAngles = new Vector3(bullet.transform.localEulerAngles.x, 0f,
                        bullet.transform.localEulerAngles.z);
                else
                    bullet.transform.localEulerAngles = new Vector3(bullet.transform.localEulerAngles.x, 180f,
                        bullet.transform.localEulerAngles.z);
            }
        }

        // Pooled bullets are reinitialised after their position and rotation are set.
        if (poolable)
            foreach (var initiableB in bullet.GetComponents<InitiableB>()) 
                initiableB.InitB();
    }
}
