/*
 * Records an animator trigger by code and fires it on a clone on replay.
 */
using UnityEngine;
using System;

[Serializable]
public class mUnitTriggerAnimationRecord : mUnitRecord {

    public const short SHOOTING = 3;
    

    private short animation;
    public mUnitTriggerAnimationRecord(float time, short animation) : base(time) {
        this.animation = animation;
    }
    public override void applyRecord(mCloneController clone)
    {
        // Only SHOOTING (3) fires anything, the shooting trigger; other codes are ignored.
        switch (animation)
        {
            case SHOOTING:
                clone.setAnimTrigger("shooting");
                break;
            default:
                break;
        }
    }
}
