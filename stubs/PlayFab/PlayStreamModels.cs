// Stands in for the PlayFab SDK's PlayStream models: the base types that src/PlayFab/PlayStreamModels builds on.
namespace PlayFab.PlayStreamModels
{
	public class PlayStreamEventBase { }

	public class EventLocation { }

	public enum AuthenticationProvider { }
}
