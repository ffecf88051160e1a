/*
 * Records a facing direction and replays it through the clone's mUnitRotator, which must be on the
 * clone's object.
 */
using System;

[Serializable]
public class mUnitRotatorRecord : mUnitRecord
{

    private bool facingRight;

    public mUnitRotatorRecord(float time, bool facingRight) : base(time)
    {
        this.facingRight = facingRight;
    }

    public override void applyRecord(mCloneController clone)
    {
        clone.getRotator().setFacingRight(facingRight);
            }
}
