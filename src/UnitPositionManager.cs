/// <summary>
/// Maps tracked shooting actions and rotation onto unitActions values.
/// </summary>
public class UnitPositionManager
{
	public enum upAction
	{
		TargetAcquired = unitActions.startShoot2,
		TargetLost = unitActions.stopShoot2
	}

	public enum upFloat
	{
		Rotation = unitActions.setShootPlaceRotation
	}
}
