/*
 * Picks and fires at targets for an enemy soldier each physics step. With no target it scans the
 * clones, then the player, for one inside the shoot band. With a target it keeps
 * SoldierEnemyShooting firing at it, turns to face it, and clears it after a delay once it leaves
 * the band. HealthCounter's onDie runs die, which stops fire, disables the collider and movement
 * and reports unitId to the kill callbacks; dieFinal later removes the object. While the player
 * lives, a dead unit is destroyed once it is more than 70 units from the GameController on x.
 */
using System;
using UnityEngine;

public class SoldierEnemyController : MonoBehaviour
{
    public static Action<int> onEnemyKilled;

    private SoldierEnemyShooting shootingMgr;
    public float shootDistance;
    public float minShootDistance;
    public bool facingRight;
    public bool dead;
    public bool turn = true;
    /// <summary>
    /// Vertical tolerance for keeping a target; it starts at 2 and is recomputed in
    /// checkPotentialTarget from the target's yOffset times YAimCoef.
    /// </summary>
    private float YMaxDistance = 2f;
    public GameObject shootTarget;
    public bool erase;
    public float eraseTime;
    public bool toParentAfterDeath;
    /// <summary>
    /// Set while a clearTarget call is pending, so no second Invoke is scheduled; clearTarget
    /// resets it.
    /// </summary>
    private bool stopInvoking;
    private Animator anim;
    /// <summary>
    /// Tracks whether the shooting animation is on, so its bool and speed change only on a
    /// transition rather than every step.
    /// </summary>
    private bool animshoot;
    public float shootAnimSpeed = 1f;
    public bool animateShoot;
    public bool checkTargetY;
    public float stompPower;

    [SerializeField] private int unitId;

    // Use this for initialization
    private void Awake()
    {
        anim = GetComponent<Animator>();
        shootingMgr = GetComponent<SoldierEnemyShooting>();
    }

    private void Start()
    {
        GetComponent<HealthCounter>().onDie += die;
    }

    // Update is called once per frame
    private void FixedUpdate()
    {
        checkEnemyPos();

        if (GameController.instance != null && dead && !GameController.instance.playerDead)
        {
            // The distance is measured on x only.
            if (Mathf.Abs(GameController.instance.gameObject.transform.position.x - transform.position.x) > 70f)
            {
                Destroy(gameObject);
                return;
            }
        }

        // checkEnemyPos still fires at a kept target when dead, so fire is switched off again
        // after it.
        if (dead && shootingMgr.shooting)
        {
            shootingMgr.shoot(false, new Vector3(0f, 0f, 0f));
            if (animateShoot)
            {
                anim.SetBool("shooting", false);
                anim.speed = 1f;
            }
        }
    }

    private void checkEnemyPos()
    {
        if (shootTarget == null)
        {
            if (shootingMgr.shooting)
            {
                shootingMgr.shoot(false, new Vector3(0f, 0f, 0f));
                if (animateShoot && animshoot)
                {
                    anim.SetBool("shooting", false);
                    animshoot = false;
                    anim.speed = 1f;
                }
            }

            // Clones are tried before the player, so a clone in range takes priority; dead units
            // search for nothing.
            if (!dead && checkClonesPos())
                return;

            if (GameController.instance != null) {
                if (!GameController.instance.playerDead &&
                    !dead &&
                    checkPotentialTarget(GameController.instance.player))
                    return;
            }
        }
        else
        {
            // Only shooters without aim drop a target for leaving the vertical band; with aim set,
            // height is not tested here.
            if (!shootingMgr.aim)
            {
                if (Mathf.Abs(shootTarget.transform.position.y - transform.position.y) > YMaxDistance)
                {
                    if (!stopInvoking)
                    {
                        stopInvoking = true;
                        // The target is cleared one second later; meanwhile this return skips
                        // shooting logic and shootingMgr.shooting keeps its previous value.
                        Invoke("clearTarget", 1f);
                    }
                    return;
                }
            }

            // offsetX is the signed horizontal offset; a positive value means the target is to the
            // right.
            float offsetX = shootTarget.transform.position.x - transform.position.x;
            // Both bounds are exclusive: minShootDistance < |offsetX| < shootDistance.
            if (Mathf.Abs(offsetX) < shootDistance && minShootDistance < Mathf.Abs(offsetX))
            {
                shootingMgr.shoot(true, shootTarget.transform.position);
                if (animateShoot && !animshoot)
                {
                    animshoot = true;
                    anim.SetBool("shooting", true);
                    anim.speed = shootAnimSpeed;
                }

                // Facing changes only when offsetX has the opposite sign to the current facing; an
                // offsetX of exactly 0 leaves it as it is.
                if (turn)
                {
                    if (facingRight && offsetX < 0f)
                    {
                        facingRight = false;
                        flip();
                    }
                    else if (!facingRight && offsetX > 0f)
                    {
                        facingRight = true;
                        flip();
                    }
                }
            }
            else if (!stopInvoking)
            {
                stopInvoking = true;
                // Outside the band the target is cleared after 0.5 seconds, and firing continues
                // in its current state until then.
                Invoke("clearTarget", 0.5f);
            }
        }
    }

    private void clearTarget()
    {
        stopInvoking = false;
        shootTarget = null;
    }

    private bool checkClonesPos()
    {
        foreach (GameObject target in ClonesController.instance.clones)
            if (checkPotentialTarget(target))
                return true;

        return false;
    }

    /// <summary>
    /// Aiming shooters without checkTargetY use straight-line distance: offsets (3, 4) give 5,
    /// accepted when minShootDistance &lt; 5 &lt; shootDistance. Otherwise the x gap must lie in
    /// the band and the y gap must be under yOffset times YAimCoef. A match is stored in
    /// shootTarget.
    /// </summary>
    private bool checkPotentialTarget(GameObject trget)
    {
        if (trget != null)
        {
            if (shootingMgr.aim && !checkTargetY)
            {
                float distance = Mathf.Sqrt(Mathf.Pow(trget.transform.position.x - transform.position.x, 2f) +
                                       Mathf.Pow(trget.transform.position.y - transform.position.y, 2f));
                if (distance < shootDistance && minShootDistance < distance)
                {
                    shootTarget = trget;
                    return true;
                }
            }
            else if (Mathf.Abs(trget.transform.position.x - transform.position.x) < shootDistance)
            {
                if (minShootDistance < Mathf.Abs(trget.transform.position.x - transform.position.x))
                {
                    // This also overwrites the tolerance that checkEnemyPos later uses to keep
                    // this target.
                    YMaxDistance = Mathf.Abs(trget.GetComponent<UnitHeightOffset>().yOffset) * shootingMgr.YAimCoef;
                    if (Mathf.Abs(trget.transform.position.y - transform.position.y) < YMaxDistance)
                    {
                        shootTarget = trget;
                        return true;
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Both the static onEnemyKilled and the global singleplayer callback receive unitId, each only
    /// when set.
    /// </summary>
    private void die()
    {
        dead = true;
        shootingMgr.shoot(false, new Vector3(0f, 0f, 0f));
        anim.SetBool("dead", true);
        anim.SetBool("shooting", false);
        anim.speed = 1f;
        GetComponent<HealthCounter>().deactivate();
        gameObject.GetComponent<Collider2D>().enabled = false;
        if (GetComponent<EnemySoldierMovement>())
            GetComponent<EnemySoldierMovement>().enabled = false;
        if (null != onEnemyKilled)
            onEnemyKilled(unitId);
        if (Singleton<GlobalCallbacksManager>.Instance.onSingleplayerEnemyKilled != null)
            Singleton<GlobalCallbacksManager>.Instance.onSingleplayerEnemyKilled(unitId);
    }

    /// <summary>
    /// With erase, destruction waits eraseTime. Otherwise children are detached and survive unless
    /// toParentAfterDeath, in which case they are destroyed with the object.
    /// </summary>
    public void dieFinal()
    {
        if (erase)
        {
            Invoke("eraseThis", eraseTime);
            return;
        }

        if (!toParentAfterDeath)
        {
            transform.DetachChildren();
            Destroy(gameObject);
            return;
        }

        Destroy(gameObject);
    }

    private void eraseThis()
    {
        Destroy(gameObject);
    }

    public void flip()
    {
        // Dead units keep their last facing.
        if (!dead)
        {
            if (!facingRight)
                transform.localEulerAngles = new Vector3(0f, 180f, 0f);
            else
                transform.localEulerAngles = new Vector3(0f, 0f, 0f);
        }
    }

    public void stopMoving()
    {
    }

    public void startMoving()
    {
    }

    public void performStomp()
    {
        // The shake is skipped when no GameController exists.
        if (GameController.instance != null)
            GameController.instance.cameraShake(stompPower, transform.position, 0.12f);
    }
}
