/*
 * Base game controller that registers itself as the static instance on Awake and records whether
 * the game was already won.
 */
using UnityEngine;

public class MainGameController : MonoBehaviour {

    public static MainGameController instance;

    protected bool alreadyWon;

    protected virtual void Awake() {
        instance = this;
    }

    public void SetAlreadyWon() {
        alreadyWon = true;
    }
}
