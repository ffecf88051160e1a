/// <summary>
/// Implementers provide shoot, which takes a single bool flag.
/// </summary>
public interface mShootable
{
    void shoot(bool on);
}
