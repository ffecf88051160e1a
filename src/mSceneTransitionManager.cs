/*
 * Runs a scene change behind a fade. goToScene stores the target and an optional action, raises
 * transitionStarted and starts the fade-in; when the fade-in ends, finalTransition runs the action
 * and loads the scene. The fade object is built from a Resources prefab on first use and kept
 * across scene loads.
 */
using UnityEngine;
using System;
using UnityEngine.SceneManagement;

public class mSceneTransitionManager : Singleton<mSceneTransitionManager> {

    
    private System.Action transitionAction;
    private mSceneTransitionAnimationController animController;

    const string ANIM_PREFAB_FILE = "prefabs/ui/mSceneTransition";

    private int finalSceneIndex;

    public static event System.Action<int> transitionStarted;

    /// <summary>
    /// A second call before the fade-in ends overwrites the stored action and index.
    /// </summary>
    public void goToScene(int buildIndex, System.Action transitionAction = null)
    {
        this.transitionAction = transitionAction;
        this.finalSceneIndex = buildIndex;

        if (transitionStarted != null)
            transitionStarted(buildIndex);

        getAnimController().startFadeIn(finalTransition);
    }

    private void finalTransition()
    {
        if (transitionAction != null)
            transitionAction();

        // An index of -1 only runs the action; the fade-out then waits for a panel event.
        if (finalSceneIndex != -1)
            SceneManager.LoadScene(finalSceneIndex);
    }

    private mSceneTransitionAnimationController getAnimController()
    {
        if (animController == null)
        {
            loadAnimationPrefab();
        }
        return animController;
    }

    private void loadAnimationPrefab()
    {
        animController = (Instantiate(Resources.Load<GameObject>(ANIM_PREFAB_FILE))).GetComponent<mSceneTransitionAnimationController>();
        DontDestroyOnLoad(animController.gameObject);
        animController.hide();
    }

}
