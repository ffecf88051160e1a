/// <summary>
/// Implemented by objects whose state follows a unit level passed to setLevel.
/// </summary>
public interface IUnitLevelScalable
{
    void setLevel(int level);
}
