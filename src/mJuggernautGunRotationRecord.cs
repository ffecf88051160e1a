/*
 * Records a gun angle. Applying it casts the clone, so it throws InvalidCastException on any clone
 * that is not an mJuggernautCloneController.
 */
using UnityEngine;
using System;

[Serializable]
public class mJuggernautGunRotationRecord : mUnitRecord {

    private float rotation;

    public mJuggernautGunRotationRecord(float time,float rotation):base(time)
    {
        this.rotation = rotation;
    }

    public override void applyRecord(mCloneController clone)
    {
        ((mJuggernautCloneController)clone).setJuggernautGunRotation(rotation);
    }
}
