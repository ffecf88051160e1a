/*
 * Quest counting every enemy kill, coop or singleplayer, while tracked; the killed unit's id is
 * ignored, so each kill adds one until maxProgress.
 */
using UnityEngine;

[CreateAssetMenu(fileName="Attack", menuName="Quest/Enemy kill")]
public class mEnemyKilledQuest : mQuest
{
	public override void startTracking(System.Action onQuestCompleted)
    {
		base.startTracking (onQuestCompleted);

        mEnemyUnitController.onCoopEnemyKilled += enemyKilled;
        SoldierEnemyController.onEnemyKilled += enemyKilled;
    }

	public override void stopTracking()
    {
		base.stopTracking();

		mEnemyUnitController.onCoopEnemyKilled -= enemyKilled;
		SoldierEnemyController.onEnemyKilled -= enemyKilled;
    }

    private void enemyKilled(int id)
    {
		incrementProgress();
    }
}
