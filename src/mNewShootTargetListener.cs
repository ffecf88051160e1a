/// <summary>
/// Single-method contract: newTarget receives an mShootingTarget.
/// </summary>
public interface mNewShootTargetListener {
	void newTarget(mShootingTarget target);
}
