/// <summary>
/// Implementers provide jumpUp, which takes a single bool flag.
/// </summary>
public interface mJumpable
{
    void jumpUp(bool on);
}
