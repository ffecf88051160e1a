/*
 * Enumerates click failure reasons, numbered from zero with UriInvalid.
 */
namespace ChartboostSDK {
	public enum CBClickError {
		UriInvalid = 0,
		UriUnrecognized,
		AgeGateFailure,
		Internal
	}
}
