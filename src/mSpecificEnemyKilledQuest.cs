/*
 * Quest counting kills of one configured enemy unit id, from both coop and singleplayer kill
 * events, while tracked.
 */
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "Kill", menuName = "Quest/Specific enemy kill")]
public class mSpecificEnemyKilledQuest : mQuest
{
    [SerializeField]
    private int enemyUnitId;

	public override void startTracking(System.Action onQuestCompleted)
    {
		base.startTracking(onQuestCompleted);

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
        // Kills of other ids are ignored, unlike mEnemyKilledQuest, which counts every kill.
        if(id == enemyUnitId)
        {
			incrementProgress();
        }
    }
}
