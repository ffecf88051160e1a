/*
 * Quest completed by the multiplayer-unlock event, which calls incrementProgress directly; it is
 * offered only while isEligible reports multiplayer still locked.
 */
using UnityEngine;

[CreateAssetMenu(fileName="Multiplayer", menuName="Quest/Unlock multiplayer")]
public class mMultiplayerUnlockQuest : mQuest
{
    public override bool isEligible()
    {
        return !Singleton<mUserProgressManager>.Instance.isMultiplayerUnlocked();
    }

	public override void startTracking(System.Action onQuestCompleted)
    {
		base.startTracking(onQuestCompleted);

        mUserProgressManager.onMultiplayerUnlocked += incrementProgress;
    }

    public override void stopTracking()
    {
		base.stopTracking();

        mUserProgressManager.onMultiplayerUnlocked -= incrementProgress;
    }
}
