/// <summary>
/// Single-method contract: reward receives a float percentage.
/// </summary>
public interface Rewardable {
	void reward(float percentage);
}
