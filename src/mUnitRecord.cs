/*
 * Base for replayable unit events: a timestamp plus applyRecord, which each subclass implements
 * against a clone.
 */
using UnityEngine;
using System;

[Serializable]
public abstract class mUnitRecord  {

    private float time;

    public abstract void applyRecord(mCloneController clone);

    protected mUnitRecord(float time)
    {
        this.time = time;
    }

    public float getTime()
    {
        return time;
    }
}
