/*
 * Records a unit's x and y at a moment; applying it moves the clone there, with z set by the
 * clone.
 */
using UnityEngine;
using System;

[Serializable]
public class mUnitPositionRecord:mUnitRecord
{

    private float x;
    private float y;

    public mUnitPositionRecord(float time, float x, float y) : base(time) {
        this.x = x;
        this.y = y;
    }

    public override void applyRecord(mCloneController clone)
    {
        clone.updatePosition(x, y);
    }
}
