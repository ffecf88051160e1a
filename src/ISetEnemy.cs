/// <summary>
/// Implemented by objects that can be switched to the enemy side with one call.
/// </summary>
public interface ISetEnemy
{
    void SetAsEnemy();
}
