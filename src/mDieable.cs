/// <summary>
/// Implementers provide one parameterless method, die.
/// </summary>
public interface mDieable
{
    void die();
}
