/// <summary>
/// Implementers provide one parameterless callback, impact.
/// </summary>
public interface mBulletImpactListener
{
    void impact();
}
