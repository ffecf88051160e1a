[System.Serializable]
public class JuggernautGunRotationRecord : mUnitRecord
{
    private float rotation;
    
    public JuggernautGunRotationRecord(float time, float rotation) : base(time)
    {
        this.rotation = rotation;
    }
    
    /// <summary>
    /// The cast throws if this record is applied to a clone that is not an
    /// mJuggernautCloneController.
    /// </summary>
    public override void applyRecord(mCloneController clone)
    {
        ((mJuggernautCloneController) clone).setJuggernautGunRotation(rotation);
    }
}
