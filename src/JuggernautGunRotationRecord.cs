[System.Serializable]
public class JuggernautGunRotationRecord : UnitRecord
{
    private float rotation;
    
    public JuggernautGunRotationRecord(float time, float rotation) : base(time)
    {
        this.rotation = rotation;
    }
    
    /// <summary>
    /// The cast throws if this record is applied to a clone that is not a
    /// JuggernautCloneController.
    /// </summary>
    public override void applyRecord(CloneController clone)
    {
        ((JuggernautCloneController) clone).setJuggernautGunRotation(rotation);
    }
}
