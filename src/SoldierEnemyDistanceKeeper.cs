/*
 * Keeps an enemy soldier backing away from the player or a clone. Each physics step it either
 * searches for one closer than runInnerDest on x, optionally within a vertical band, or moves away
 * from the one found until it is farther than runOutterDest. Steps that would leave the range from
 * minXBorder to maxXBorder are refused. It reads death and facing from SoldierEnemyController and,
 * when running stops, restores the shooter's original aim flag.
 */
using UnityEngine;

public class SoldierEnemyDistanceKeeper : MonoBehaviour
{
    private SoldierEnemyController cntrl;
    private SoldierEnemyShooting shootingMgr;
    private bool doesAim;
    private GameObject chaseTarget;
    public float runSpeed;
    public float runInnerDest;
    public float runOutterDest;
    public float minXBorder;
    public float maxXBorder;
    public bool turn;
    private bool running;
    private Animator animator;
    public bool moveWhileShooting = true;
    public float YmaxOffset = 1f;
    public bool checkY;

    // Use this for initialization
    private void Awake()
    {
        animator = GetComponent<Animator>();
        // cntrl and shootingMgr are fetched only when SoldierEnemyShooting is present, yet
        // FixedUpdate and stopRun use them, so this component needs both.
        if (GetComponent<SoldierEnemyShooting>())
        {
            cntrl = GetComponent<SoldierEnemyController>();
            shootingMgr = GetComponent<SoldierEnemyShooting>();
            // Keeps the starting aim value so stopRun can restore it.
            doesAim = shootingMgr.aim;
        }
    }

    // Update is called once per frame
    private void FixedUpdate()
    {
        // A dead unit disables this and neither chases nor searches again.
        if (cntrl.dead)
            GetComponent<SoldierEnemyDistanceKeeper>().enabled = false;
        else if (chaseTarget != null)
            continueChase();
        else
            checkEnemyPos();
    }

    private void continueChase()
    {
        // move subtracts its delta, so a target on the right (offsetX > 0) drives the unit left, away
        // from it.
        float offsetX = chaseTarget.transform.position.x - transform.position.x;
        // Past runOutterDest the chase ends, though the turn check below still runs in this step.
        if (Mathf.Abs(offsetX) > runOutterDest)
        {
            chaseTarget = null;
            stopRun();
        }
        else if (offsetX > 0f)
            move(runSpeed * Time.fixedDeltaTime);
        else
            move(-runSpeed * Time.fixedDeltaTime);
        // The unit faces the target while backing away; at an offsetX of 0 it faces right.
        if (turn)
        {
            if (offsetX < 0f)
            {
                if (cntrl.facingRight)
                {
                    cntrl.facingRight = false;
                    cntrl.flip();
                    return;
                }
            }
            else if (!cntrl.facingRight)
            {
                cntrl.facingRight = true;
                cntrl.flip();
            }
        }
    }

    /// <summary>
    /// A step that leaves the borders stops the run instead. For example, x 9.8, maxXBorder 10 and
    /// delta -0.3 give 10.1 &gt; 10, so the unit doesn't move. Exactly reaching a border is
    /// allowed, and z is forced to 0.
    /// </summary>
    private void move(float delta)
    {
        if (transform.position.x - delta > maxXBorder || transform.position.x - delta < minXBorder)
        {
            if (running)
                stopRun();
            return;
        }

        transform.position = new Vector3(transform.position.x - delta, transform.position.y, 0f);
        if (!running)
            startRun();
    }

    private void checkEnemyPos()
    {
        // The player is tried first, then the clones.
        if (!GameController.instance.playerDead && checkPotentialTarget(GameController.instance.player))
            return;
        checkClonesPos();
    }

    private bool checkClonesPos()
    {
        foreach (GameObject target in ClonesController.instance.clones)
            if (checkPotentialTarget(target))
                return true;

        return false;
    }

    private bool checkPotentialTarget(GameObject trget)
    {
        if (trget == null)
            return false;
        // yOffset shrinks the vertical allowance: YmaxOffset 1 and yOffset 0.4 accept gaps up to
        // 0.6.
        if (checkY)
        {
            float distanceY = Mathf.Abs(trget.transform.position.y - transform.position.y);
            if (distanceY > YmaxOffset - trget.GetComponent<UnitHeightOffset>().yOffset)
                return false;
        }

        float distanceX = Mathf.Abs(trget.transform.position.x - transform.position.x);
        // Running starts at once, and continueChase takes over from the next step.
        if (distanceX < runInnerDest)
        {
            chaseTarget = trget;
            startRun();
            return true;
        }

        return false;
    }

    private void stopRun()
    {
        animator.SetBool("running", false);
        running = false;
        shootingMgr.aim = doesAim;
    }

    private void startRun()
    {
        animator.SetBool("running", true);
        running = true;
    }
}
