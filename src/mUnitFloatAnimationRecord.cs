/*
 * Records one animator float value, identified by a short code, and replays it on a clone.
 */
using UnityEngine;
using System;

[Serializable]
public class mUnitFloatAnimationRecord : mUnitRecord {

    public const short AIMING = 2;
    public const short PROPULSION = 3;


    private short animation;
    private float value;

    public mUnitFloatAnimationRecord(float time, short animation, float value) : base(time) {
        this.animation = animation;
        this.value = value;
    }

    public override void applyRecord(mCloneController clone)
    {
        switch (animation)
        {
            // AIMING sets aimingAngle and PROPULSION sets propulsion; any other code, including 0
            // and 1, is ignored.
            case mUnitFloatAnimationRecord.AIMING:
                clone.setAnimFloat("aimingAngle", value);
                break;
            case mUnitFloatAnimationRecord.PROPULSION:
                clone.setAnimFloat("propulsion", value);
                break;
            default:
                break;
        }
    }
}
