/// <summary>
/// Serializable co-op invitation holding the inviter, the Photon room to join and the level id;
/// acceptInvitation joins by the room name.
/// </summary>
[System.Serializable]
public class Invitation {

	public string inviterId, inviterName, room;
	public int level;

	public string getInviterName() {
		return inviterName;
	}

	public int getLevelId() {
		return level;
	}
}
