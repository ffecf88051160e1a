/// <summary>
/// Implementers provide reward, which takes a float named percentage.
/// </summary>
public interface mRewardable
{
	void reward(float percentage);
}
