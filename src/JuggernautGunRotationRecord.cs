/// <summary>
/// Stores a gun angle with a time; applying it casts the clone to JuggernautCloneController and
/// sets that gun rotation.
/// </summary>
[System.Serializable]
public class JuggernautGunRotationRecord : mUnitRecord
{
    private float rotation;
    
    public JuggernautGunRotationRecord(float time, float rotation) : base(time)
    {
        this.rotation = rotation;
    }
    
    public override void applyRecord(mCloneController clone)
    {
        ((JuggernautCloneController) clone).setJuggernautGunRotation(rotation);
    }
}
