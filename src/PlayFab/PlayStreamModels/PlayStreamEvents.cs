/*
 * Two PlayStreamEventBase subclasses with identical fields: PlayFabId, email, an optional
 * authentication provider, its provider id and a location.
 */
namespace PlayFab.PlayStreamModels
{
	public class DeveloperLoggedInEventData : PlayStreamEventBase
	{
		public string PlayFabId;

		public string Email;

		/// <summary>
		/// Nullable, so an event may carry no provider.
		/// </summary>
		public AuthenticationProvider? AuthenticationProvider;

		public string AuthenticationProviderId;

		public EventLocation Location;
	}

	public class DeveloperRegisteredEventData : PlayStreamEventBase
	{
		public string PlayFabId;

		public string Email;

		public AuthenticationProvider? AuthenticationProvider;

		public string AuthenticationProviderId;

		public EventLocation Location;
	}
}
