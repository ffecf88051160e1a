/*
 * Makes an enemy soldier chase a clone or the player along the x axis. While it has no target,
 * FixedUpdate scans clones first and then the living player, taking the first one within
 * chaseDistance. continueChase then walks toward that target, stops inside chaseInnerDestination,
 * restarts beyond chaseDestination and drops the target beyond chaseDistance. The running flag
 * mirrors the Animator's "running" bool so the bool is set mainly on changes, and the component
 * disables itself once the SoldierEnemyController reports death.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class EnemySoldierFollower : MonoBehaviour {

    public float chaseDistance;
    public float chaseSpeed;
    public float chaseDestination;
    public float chaseInnerDestination;

    public float minXBorder;
    public float maxXBorder;

    public bool moveWhileShooting = true;

    private SoldierEnemyController cntrl;
    
    void Awake()
    {
        anim = GetComponent<Animator>();
        cntrl = GetComponent<SoldierEnemyController>();
    }
    private bool chased;

    void FixedUpdate()
    {
        // Disables itself on death and skips the rest of this step.
        if (cntrl.dead)
        {
            anim.SetBool("running", false);
            running = false;
            enabled = false;
            return;
        }
        // Unity's overloaded comparison treats a destroyed target as null, so a target that is
        // gone sends the soldier back to scanning.
        if (chaseTarget != null)
        {
            continueChase();
        }
        else
        {
            if(running)
            {
                anim.SetBool("running", false);
                running = false;
            }
            checkEnemyPos();
        }
    }

    private GameObject chaseTarget;
    private bool running;
    private void continueChase()
    {

        // test is the target's x minus this soldier's x, so it is positive when the target is to
        // the right.
        float test = chaseTarget.transform.position.x - this.transform.position.x;
        if (Mathf.Abs(test) > chaseDistance)
        {
            chaseTarget = null;
            anim.SetBool("running", false);
            running = false;
        }
        else if (!chased)
        {

            // chased marks arrival. With chaseInnerDestination 2 and chaseDestination 4, the
            // soldier stops at 2 units or less and resumes only once the gap grows past 4, so it
            // does not jitter at a single threshold.
            if (Mathf.Abs(test) > chaseInnerDestination)
            {
                if (test > 0)
                {
                    // move subtracts its argument from x, so a negative delta here moves right,
                    // toward the target.
                    move(-chaseSpeed * Time.fixedDeltaTime);
                }
                else
                {
                    move(chaseSpeed * Time.fixedDeltaTime);
                }
            }
            else
            {
                anim.SetBool("running", false);
                chased = true;
                running = false;
            }
        }
        else if (Mathf.Abs(test) > chaseDestination)
        {
            chased = false;
            anim.SetBool("running", true);
            running = true;
        }

        if (test < 0)
        {
            if (cntrl.facingRight)
            {
                cntrl.facingRight = false;
                cntrl.flip();
            }
        }
        else
        {
            if (cntrl.facingRight == false)
            {
                cntrl.facingRight = true;
                cntrl.flip();
            }
        }
    }
    private void move(float delta)
    {
        // A step that would leave the minXBorder to maxXBorder range is refused; the soldier stays
        // in place and its run animation is stopped.
        if (!(transform.position.x - delta > maxXBorder) && !(transform.position.x - delta < minXBorder))
        {

            transform.position = new Vector3(transform.position.x - delta, transform.position.y, 0);
            if (!running)
            {
                running = true;
                anim.SetBool("running", true);
            }
        }
        else
        {
            if (running)
            {
                anim.SetBool("running", false);
                running = false;
            }
        }
    }
    private Animator anim;
    private void checkEnemyPos()
    {
        if (checkClonesPos())
        {
            return;
        }
        if(!GameController.instance.playerDead && checkPotentialTarget(GameController.instance.player))
        {
            return;
        }
    }
    private bool checkClonesPos()
    {
        // Clones take priority over the player: once a clone is in range, the player is not
        // checked.
        foreach (GameObject go in ClonesController.instance.clones)
        {

            if (checkPotentialTarget(go))
            {
                return true;
            }
        }
        return false;
    }
    private bool checkPotentialTarget(GameObject trget)
    {
        if (trget == null)
        {
            return false;
        }
        float dist = Mathf.Abs(trget.transform.position.x - transform.position.x);
        if (dist < chaseDistance)
        {
            chaseTarget = trget;
            anim.SetBool("running", true);
            running = true; 
            chased = false;
            return true;
        }
        else
        {
            return false;
        }
    }
}
