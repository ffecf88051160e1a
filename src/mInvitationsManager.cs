/*
 * Polls for multiplayer invites every ten realtime seconds while logged in, collects them and
 * raises onNewInvitation when the list grows or one is declined.
 */
using System.Collections.Generic;
using UnityEngine;

public class mInvitationsManager : Singleton<mInvitationsManager> {

	public static System.Action onNewInvitation;

	private const float CHECK_INTERVAL = 10;
	/// <summary>
	/// Starting ten seconds in the past lets the first logged-in Update check at once.
	/// </summary>
	private float lastCheck = -CHECK_INTERVAL;

	private List<Invitation> currentInvitations = new List<Invitation>();

	void Update() {
		if(lastCheck + CHECK_INTERVAL < Time.realtimeSinceStartup && Singleton<PlayfabManager>.Instance.isLoggedIn()) {
			checkInvitations();
		}
	}

	public void checkInvitations() {
		// Stamped when the request goes out, not when it returns, so a check at 12 s allows the
		// next after 22 s.
		lastCheck = Time.realtimeSinceStartup;
		Singleton<PlayfabManager>.Instance.getMultiplayerInvites(invitationsReceived);
	}

	private void invitationsReceived(List<Invitation> invitations) {
		if(invitations == null || invitations.Count == 0) {
			return;
		}
		currentInvitations.AddRange(invitations);
		if(onNewInvitation != null) {
			onNewInvitation();
		}
	}

	public List<Invitation> getCurrentInvitations() {
		return currentInvitations;
	}

	public void declineInvitation(Invitation invitation) {
		currentInvitations.Remove(invitation);
		if(onNewInvitation != null) {
			onNewInvitation();
		}
	}
}
