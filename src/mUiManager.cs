/*
 * Exposes the unit control through a static instance set in Awake; exitPressed loads the lobby
 * scene with the co-op exit callback.
 */
using UnityEngine;

public class mUiManager : MonoBehaviour {

    public static mUiManager instance;
    public static bool optionsDisplayed = false;

    [SerializeField]
    private mUnitControl unitControl;

    void Awake() {
        instance = this;
    }

    public mUnitControl getUnitControl() {
        return unitControl;
    }

    public void exitPressed() {
        Singleton<mSceneTransitionManager>.Instance.goToScene(mLobbyNavigator.SCENE_INDEX, mSceneManager.exitFromCoopMission);
    }
}
