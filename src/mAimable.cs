/// <summary>
/// Implementers receive a single float value through setAim.
/// </summary>
public interface mAimable
{
    void setAim(float value);
}
