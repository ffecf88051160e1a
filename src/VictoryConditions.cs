/*
 * Base victory logic: Awake runs init then RoundAwake, and destroying the enemy cloning machine
 * wins by default.
 */
using UnityEngine;

public abstract class VictoryConditions : MonoBehaviour {

    protected mCoopLevelSettings.LevelType type;
    protected bool won;

    protected virtual void Awake() {
        init();
        RoundAwake();
    }

    public virtual void enemyCloningMachineDestroyed() {
        win();
    }

    public virtual void RoundAwake() {
    }

    protected virtual void OnDestroy() {
    }

    protected abstract void init();

    protected abstract void win();
}
