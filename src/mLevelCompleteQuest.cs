/*
 * Quest counting completions of one configured level, singleplayer or coop, that used at most
 * maxClonesUsed clones and met the star threshold from that level's settings.
 */
using UnityEngine;

[CreateAssetMenu(fileName="Mission", menuName="Quest/Complete mission")]
public class mLevelCompleteQuest : mQuest
{
	[SerializeField]
	private int levelId;
	[SerializeField]
	private int maxClonesUsed;
	[SerializeField]
	private int minStarsAchieved;
	
	public override void startTracking(System.Action onQuestCompleted)
	{
		base.startTracking(onQuestCompleted);
		
		mCoopGameController.onCoopGameCompleted += missionCompleted;
		GameController.onSingleplayerGameCompleted += missionCompleted;
	}
	
	public override void stopTracking()
	{
		base.stopTracking();
		
		mCoopGameController.onCoopGameCompleted -= missionCompleted;
		GameController.onSingleplayerGameCompleted -= missionCompleted;
	}
	
	private void missionCompleted(int levelId, int clonesUsed)
	{
		if(levelId != this.levelId)
			return;
		
		if(clonesUsed > maxClonesUsed)
			return;
		
		if(!hasAchievedEnoughStars(levelId, clonesUsed))
			return;
		
		incrementProgress();
	}

	private bool hasAchievedEnoughStars(int levelid, int clonesUsed)
	{
        // Looks up the quest's own levelId, which equals the argument after missionCompleted's
        // check. Example: minStarsAchieved 2 with twoStarsCloneCount 4 rejects 5 clones. Missing
        // settings, or a threshold other than 1 to 3, always passes.
        mCoopLevelSettings settings = mCoopLevelsSettings.getSettings().getLevel(levelId);
        if(settings != null)
        {
            if(minStarsAchieved == 3 && clonesUsed > settings.threeStarsCloneCount)
                return false;
            if (minStarsAchieved == 2 && clonesUsed > settings.twoStarsCloneCount)
                return false;
            if (minStarsAchieved == 1 && clonesUsed > settings.oneStarCloneCount)
                return false;
        }

		return true;
	}
}
