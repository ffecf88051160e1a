/*
 * Opens the lobby's co-op panels for other code, which reaches the scene through the static
 * instance set in Awake. Accepting an invitation removes it from the invitation manager's list,
 * shows that level's detail, passes the invitation to the detail panel, and then raises the static
 * and the global accepted callbacks with the level id, each only if one is attached.
 */
using UnityEngine;

public class mLobbyNavigator : mSceneNavigator
{
    public const int SCENE_INDEX = 3;

    public static mLobbyNavigator instance;
    public static System.Action<int> onCoopInvitationAccepted;

    [SerializeField]
    private mCoopLevelDetailController coopDetail;
    [SerializeField]
    private mMissionLockedDialogController coopLocked;

    protected override void Awake()
    {
        base.Awake();
        instance = this;
    }

    public void showCoopDetail(int levelId)
    {
        coopDetail.showMission(mCoopLevelsSettings.getSettings().getLevel(levelId));
    }

    public void showCoopLocked(int starsLeft)
    {
        coopLocked.show(starsLeft);
    }

    public void acceptInvitation(Invitation invitation)
    {
        Singleton<mInvitationsManager>.Instance.getCurrentInvitations().Remove(invitation);
        showCoopDetail(invitation.getLevelId());
        coopDetail.acceptedIvitation(invitation);

        if (onCoopInvitationAccepted != null)
            onCoopInvitationAccepted(invitation.getLevelId());
        if (Singleton<GlobalCallbacksManager>.Instance.onCoopInvitationAccepted != null)
            Singleton<GlobalCallbacksManager>.Instance.onCoopInvitationAccepted(invitation.getLevelId());
    }

    public void StartMission(int buildIndex)
    {
        Singleton<mSceneTransitionManager>.Instance.goToScene(buildIndex, mSceneManager.startCoopMission);
    }

    public override void GoBack()
    {
        // Back does nothing while the base navigator's lock is set; otherwise it loads build index
        // 0.
        if (!backButtonLocked)
            Singleton<mSceneTransitionManager>.Instance.goToScene(0);
    }
}
