/*
 * Three status bar modes with explicit values zero through two.
 */
namespace ChartboostSDK {
	public enum CBStatusBarBehavior {
		Ignore = 0,
		RespectButtons = 1,
		Respect = 2
	}
}
