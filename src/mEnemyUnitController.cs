/*
 * On death, reports the enemy's unit id through its static callback and the global co-op kill
 * callback, each only if subscribed.
 */
using UnityEngine;

public class mEnemyUnitController : MonoBehaviour, Dieable {

    public static System.Action<int> onCoopEnemyKilled;

    [SerializeField]
    private int unitId;

    public void onDie(bool showAnimation = true) {
        if (onCoopEnemyKilled != null) {
            onCoopEnemyKilled(unitId);
        }
        if (Singleton<GlobalCallbacksManager>.Instance.onCoopEnemyKilled != null) {
            Singleton<GlobalCallbacksManager>.Instance.onCoopEnemyKilled(unitId);
        }
    }

    public void onDieFinal() {
    }
}
