/*
 * Sweeps a gun up and down between two angle limits while it has no target, and stops to shoot
 * while a target stays in its trigger. OnTriggerStay2D resets a sighting timer on every physics
 * step that a collider on one of the listed layers overlaps the trigger. FixedUpdate counts that
 * timer up, and once it passes half a second it drops the target and resumes sweeping. Each start
 * and stop of shooting and each rotation step is reported to the tracker.
 */
using UnityEngine;

public class SelfAimingGunController : MonoBehaviour
{
    [SerializeField] private float minRotation;
    [SerializeField] private float maxRotation;
    [SerializeField] private float rotationSpeed;

    [SerializeField] private Animator animator;
    [SerializeField] private int[] targetLayers;

    [SerializeField] private UnitPositionTracker tracker;

    private bool hasTarget;
    private float lastTargetedTime;
    private const float TARGET_TIMEOUT = 0.5f;
    private bool shooting;
    private bool goingUp = true;

    private void FixedUpdate()
    {
        if (hasTarget)
        {
            checkShooting();
        }
        else
        {
            if (goingUp)
            {
                moveUp();
            }
            else
            {
                moveDown();
            }
        }
    }

    private void OnTriggerStay2D(Collider2D other)
    {
        if (isTarget(other))
        {
            // This is reset while the target stays in the trigger, so the timeout measures only
            // the time since the last overlap.
            lastTargetedTime = 0;
            hasTarget = true;
        }
    }

    private bool isTarget(Collider2D target)
    {
        foreach (int targetLayer in targetLayers)
        {
            if (targetLayer == target.gameObject.layer)
            {
                return true;
            }
        }

        return false;
    }

    private void checkShooting()
    {
        lastTargetedTime += Time.fixedDeltaTime;
        // last sighting is too old. Stop shooting, stop tracking target
        if (lastTargetedTime > TARGET_TIMEOUT)
        {
            shooting = false;
            animator.SetBool("shooting2", shooting);
            hasTarget = false;
            tracker.addAction((int) UnitPositionManager.upAction.TargetLost);
        }
        else if (!shooting)
        {
            // The action is sent only on the change into shooting, so TargetAcquired goes out once
            // per acquisition rather than on every step.
            shooting = true;
            animator.SetBool("shooting2", shooting);
            tracker.addAction((int) UnitPositionManager.upAction.TargetAcquired);
        }
    }

    private void moveUp()
    {
        // The limits are compared against the signed angle, so a limit can be negative: a local
        // angle of 350 degrees reads as -10.
        if (getRotation() > maxRotation)
        {
            goingUp = false;
            return;
        }

        // Each step turns the gun by rotationSpeed times the step length: at a speed of 30 and a
        // 0.02 s step, that is 0.6 degrees.
        transform.localRotation = Quaternion.Euler(0, 0, transform.rotation.eulerAngles.z + Time.fixedDeltaTime * rotationSpeed);
        tracker.addFloat((int)UnitPositionManager.upFloat.Rotation, transform.localRotation.eulerAngles.z);
    }

    private void moveDown()
    {
        if (getRotation() < minRotation)
        {
            goingUp = true;
            return;
        }

        transform.localRotation =
            Quaternion.Euler(0, 0, transform.rotation.eulerAngles.z - Time.fixedDeltaTime * rotationSpeed);

        tracker.addFloat((int)UnitPositionManager.upFloat.Rotation, transform.localRotation.eulerAngles.z);
    }

    /// <summary>
    /// Maps the local z angle from 0 to 360 onto -180 to 180, so 270 becomes -90 while 90 stays 90.
    /// </summary>
    private float getRotation()
    {
        if (transform.localEulerAngles.z < 180)
        {
            return transform.localEulerAngles.z;
        }
        else
        {
            return transform.localEulerAngles.z - 360;
        }
    }
}
