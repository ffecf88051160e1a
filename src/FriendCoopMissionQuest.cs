/*
 * Quest asset that counts coop games started with an invited partner. The most recent matchmaking
 * event sets a flag, and each coop game start increments progress only while that flag marks the
 * partner as invited.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Cooperation", menuName = "Quest/Play coop with friend")]
public class FriendCoopMissionQuest : mQuest
{
    /// <summary>
    /// Starts as true, so a coop game that begins before any search or invite event still counts. A
    /// random search sets it to false until the next invite or accepted invitation.
    /// </summary>
    private bool invited = true;

    public override void startTracking(System.Action onQuestCompleted)
    {
        base.startTracking(onQuestCompleted);

        Singleton<GlobalCallbacksManager>.Instance.onRandomCoopSearchStarted += startedRandomSearch;
        Singleton<GlobalCallbacksManager>.Instance.onInviteCoopStarted += invitedPlayer;
        Singleton<GlobalCallbacksManager>.Instance.onCoopGameStarted += coopGameStarted;
        Singleton<GlobalCallbacksManager>.Instance.onCoopInvitationAccepted += invitationAccepted;
    }

    public override void stopTracking()
    {
        base.stopTracking();

        Singleton<GlobalCallbacksManager>.Instance.onRandomCoopSearchStarted -= startedRandomSearch;
        Singleton<GlobalCallbacksManager>.Instance.onInviteCoopStarted -= invitedPlayer;
        Singleton<GlobalCallbacksManager>.Instance.onCoopGameStarted -= coopGameStarted;
        Singleton<GlobalCallbacksManager>.Instance.onCoopInvitationAccepted -= invitationAccepted;
    }

    private void coopGameStarted(int levelId, bool randomCoplayer)
    {
        // Example: a random search, then an invite, then a game start. The invite sets the flag
        // back to true, so progress rises by one.
        if (invited)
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
