/*
 * Quest counting coop games started after an invite was sent or an invitation accepted, not after
 * a random partner search.
 */
using UnityEngine;

[CreateAssetMenu(fileName="Cooperation", menuName="Quest/Play coop with friend")]
public class mFriendCoopMissionQuest : mQuest
{
    /// <summary>
    /// Reflects how the latest coop game was set up: a random search clears it, and an invite or an
    /// accepted invitation sets it. coopGameStarted counts only while it is true, and it starts
    /// true, so a game played before any of these events counts.
    /// </summary>
    private bool invited = true;

	public override void startTracking(System.Action onQuestCompleted)
    {
		base.startTracking (onQuestCompleted);

		mCoopLevelDetailController.onRandomCoopSearchStarted += startedRandomSearch;
		mCoopLevelDetailController.onInviteCoopStarted += invitedPlayer;
		mCoopGameController.onCoopGameStarted += coopGameStarted;
		mLobbyNavigator.onCoopInvitationAccepted += invitationAccepted;
    }

	public override void stopTracking()
    {
		base.stopTracking ();
		
		mCoopLevelDetailController.onRandomCoopSearchStarted -= startedRandomSearch;
		mCoopLevelDetailController.onInviteCoopStarted -= invitedPlayer;
		mCoopGameController.onCoopGameStarted -= coopGameStarted;
		mLobbyNavigator.onCoopInvitationAccepted -= invitationAccepted;
    }

    private void coopGameStarted(int levelId)
    {
        if(invited)
        {
			incrementProgress();
        }
    }

    private void startedRandomSearch(mCoopLevelSettings level)
    {
        invited = false;
    }

    private void invitedPlayer(mCoopLevelSettings level)
    {
        invited = true;
    }

    private void invitationAccepted(int levelId)
    {
        invited = true;
    }
}
