// Stand-in for the More Effective Coroutines asset (namespace MovementEffects): src/ only imports the namespace.
namespace MovementEffects
{
	public static class Timing
	{
	}
}
