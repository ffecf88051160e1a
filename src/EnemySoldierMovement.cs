/*
 * Patrols an enemy soldier back and forth between its starting x and that x plus MoveRange. It
 * eases across each leg in MoveTime seconds and then waits StopTime seconds. While the
 * SoldierEnemyShooting component reports shooting, movement and the wait timer pause unless
 * moveWhileShooting is set. wasShooting makes the pause happen once and the resume call
 * startMoving once.
 */
using UnityEngine;

public class EnemySoldierMovement : MonoBehaviour {

    public float MoveRange;
    public float StopTime;
    public float MoveTime;
    public bool moveWhileShooting=false;

    private float currentTime;
    private float currentDestination;
    private float currentStart;
    private float currentWaitTime;

    private bool waiting;
    private bool wasShooting;

    private SoldierEnemyShooting shootingMgr;
    private SoldierEnemyController cntrl;

    private Animator anim;
    
	void Start () {
        // MoveRange may be negative, which makes the first leg go left.
        currentDestination = transform.position.x + MoveRange;
        currentStart = transform.position.x;
        shootingMgr = GetComponent<SoldierEnemyShooting>();
        anim = GetComponent<Animator>();
        cntrl = GetComponent<SoldierEnemyController>();
        startMoving();
    }
    void FixedUpdate()
    {
        if (!waiting)
        {
            if (!shootingMgr.shooting || moveWhileShooting)
            {
                if (wasShooting)
                {
                    startMoving();
                    wasShooting = false;
                    if (shootingMgr.aim)
                    {
                        // Returning to walking after aimed shooting resets aimingAngle to 0.5.
                        anim.SetFloat("aimingAngle", 0.5f);
                    }
                }
                // currentTime does not advance while paused for shooting, so the Lerp continues
                // from the same point on resume.
                currentTime += Time.fixedDeltaTime;
                if (currentTime < MoveTime)
                {
                    transform.position = new Vector3(Mathf.Lerp(currentStart, currentDestination, currentTime / MoveTime), transform.position.y, 0); 
                }
                else
                {
                    stopMoving();
                    waiting = true;
                    currentWaitTime = 0;
                    currentTime = 0;
                    // Swaps the destination to the other end: start 0 and MoveRange 5 give
                    // destination 5; on arrival it becomes 0 with start 5, then 5 again.
                    if ((currentDestination > currentStart && MoveRange > 0) || (currentDestination < currentStart && MoveRange < 0))
                    {
                        currentDestination = currentDestination - MoveRange;
                    }
                    else
                    {
                        currentDestination = currentDestination + MoveRange;
                    }
                    currentStart = transform.position.x;
                }
            }
            else if (shootingMgr.shooting && !wasShooting && !moveWhileShooting)
            {
                stopMoving();
                wasShooting = true;
            }
        }else
        {
            if (!shootingMgr.shooting||moveWhileShooting)
            {
                currentWaitTime += Time.fixedDeltaTime;
                // The wait only counts time not spent shooting, unless moveWhileShooting is set.
                if(currentWaitTime > StopTime)
                {
                    startMoving();
                    waiting = false;
                }
            }else
            {
                if (shootingMgr.shooting && !wasShooting && !moveWhileShooting)
                {
                    stopMoving();
                    wasShooting = true;
                }
            }
        }
    }
    private void startMoving()
    {
        anim.SetBool("running", true);
        // facingRight is set from the direction to the destination, and flip is called in both
        // branches.
        if (currentDestination > transform.position.x)
        {
            cntrl.facingRight = true;
            cntrl.flip();
            
        }else
        {
            cntrl.facingRight = false;
            cntrl.flip();
        }
    }
    private void stopMoving()
    {
        anim.SetBool("running",false);

    }
}
