/// <summary>
/// Lets callers limit a unit's horizontal range, which BaseMovement does by clamping x.
/// </summary>
public interface IBaseMovement
{
    void setBounds(float minX, float maxX);
}
