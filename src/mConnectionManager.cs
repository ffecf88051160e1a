/// <summary>
/// Any received invitation triggers an immediate invitation check.
/// </summary>
public class mConnectionManager {

	public static void OnInvitationReceived(GooglePlayGames.BasicApi.Multiplayer.Invitation invitation, bool shouldAutoAccept) {
		Singleton<mInvitationsManager>.Instance.checkInvitations();
	}
}
