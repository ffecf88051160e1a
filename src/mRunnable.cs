/// <summary>
/// Implementers provide runLeft and runRight, each taking a bool flag.
/// </summary>
public interface mRunnable
{
    void runLeft(bool on);
    void runRight(bool on);
}
