/*
 * Shows one received co-op invitation with the level's name and description, this player's stars
 * on that level and the inviter's name. Accepting hides the invitations panel before handing the
 * invite to the lobby.
 */
using UnityEngine;
using UnityEngine.UI;

public class mInvitationCardController : MonoBehaviour {

	private Invitation invite;

	[SerializeField]
	private Text missionName, coplayerName, missionSubtext;

	[SerializeField]
	private GameObject[] stars;

	public void setup(Invitation invite){
		this.invite = invite;
		gameObject.SetActive(true);
		missionName.text = mCoopLevelsSettings.getSettings().getLevel(invite.getLevelId()).levelName;
		missionSubtext.text = mCoopLevelsSettings.getSettings().getLevel(invite.getLevelId()).levelDescription;
		for(int i = 0; i < stars.Length;i++){
			// Star i shows when the stars achieved exceed i, so 2 stars light the first two.
			stars[i].SetActive(mCoopLevelsProgressManager.getStarsAchieved(invite.getLevelId())>i);
		}
		coplayerName.text = invite.getInviterName();
	}

	public void accept(){
		mInvitationsPanelController.instance.hide();
		mLobbyNavigator.instance.acceptInvitation(invite);
	}

	public void decline(){
		Singleton<mInvitationsManager>.Instance.declineInvitation(invite);
	}
}
