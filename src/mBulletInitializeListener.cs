/// <summary>
/// Implementers provide one parameterless callback, initialize.
/// </summary>
public interface mBulletInitializeListener
{
    void initialize();
}
