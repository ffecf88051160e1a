/*
 * Records one animator bool switching on or off, identified by a short code, and replays it on a
 * clone.
 */
using UnityEngine;
using System;

[Serializable]
public class mUnitBoolAnimationRecord : mUnitRecord
{


    /// <summary>
    /// Codes are per record type; 2 and 3 mean other parameters in mUnitFloatAnimationRecord.
    /// </summary>
    public const short DEAD = 0;
    public const short RUNNING = 1;
    public const short JUMPING = 2;
    public const short SHOOTING = 3;
    public const short SHOOTINGTWO = 4;
    public const short ONGROUND = 5;

    private short animation;
    
    private bool on;

    /// <summary>
    /// For example, (t, RUNNING, true) sets the animator's running bool to true on replay.
    /// </summary>
    public mUnitBoolAnimationRecord(float time,short animation, bool on) : base(time) {
        this.animation = animation;
        this.on = on;
    }

    public override void applyRecord(mCloneController clone)
    {
        switch (animation)
        {
            case mUnitBoolAnimationRecord.RUNNING:
                clone.setAnimBool("running", on);
                break;
            case mUnitBoolAnimationRecord.JUMPING:
                clone.setAnimBool("jumping", on);
                break;
            case mUnitBoolAnimationRecord.SHOOTING:
                clone.setAnimBool("shooting", on);
                break;
            // DEAD also calls clone.die() whatever the value of on, disabling the clone's
            // colliders and calling die on each mDieable.
            case mUnitBoolAnimationRecord.DEAD:
                clone.setAnimBool("dead", on);
                clone.die();
                break;
            case mUnitBoolAnimationRecord.SHOOTINGTWO:
                clone.setAnimBool("shooting2", on);
                break;
            case mUnitBoolAnimationRecord.ONGROUND:
                clone.setAnimBool("onground", on);
                break;
            // Unknown codes change nothing.
            default:
                break;
        }
    }
}
