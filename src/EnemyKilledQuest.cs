/*
 * Quest asset that advances by one for each enemy killed, in single-player or coop, while it is
 * being tracked.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Attack", menuName = "Quest/Enemy kill")]
public class EnemyKilledQuest : mQuest
{
    public override void startTracking(System.Action onQuestCompleted)
    {
        base.startTracking(onQuestCompleted);
        // Both kill events share one handler, and stopTracking removes the same pair so counting
        // stops after tracking ends.
        Singleton<GlobalCallbacksManager>.Instance.onCoopEnemyKilled += enemyKilled;
        Singleton<GlobalCallbacksManager>.Instance.onSingleplayerEnemyKilled += enemyKilled;
    }

    public override void stopTracking()
    {
        base.stopTracking();
        Singleton<GlobalCallbacksManager>.Instance.onCoopEnemyKilled -= enemyKilled;
        Singleton<GlobalCallbacksManager>.Instance.onSingleplayerEnemyKilled -= enemyKilled;
    }

    private void enemyKilled(int id)
    {
        incrementProgress();
    }
}
