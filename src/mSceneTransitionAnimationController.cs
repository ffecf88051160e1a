/*
 * Plays a fade-in and runs the given action when it ends. It then fades out on the next scene load
 * or panel open or exit, and hides itself after the fade-out. animationEnded is the end callback
 * for both phases, and fadingIn tells them apart.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Events;

public class mSceneTransitionAnimationController : MonoBehaviour {

    [SerializeField]
    private Animator animator;

    private System.Action action;

    private bool fadingIn;

    public void animationEnded()
    {
        if (fadingIn)
        {
            action();
        }
        else
        {
            hide();
        }
    }

    public void startFadeIn(System.Action action)
    {
        this.action = action;
        this.fadingIn = true;
        gameObject.SetActive(true);
        animator.SetTrigger("in");
        SceneManager.sceneLoaded += startFadeOut;
        mPanelNavigator.onPanelOpened += startFadeOut;
        mPanelNavigator.onPanelExited += startFadeOut;
    }

    private void startFadeOut(Scene scene, LoadSceneMode mode)
    {
        startFadeOut();
    }

    private void startFadeOut()
    {
        fadingIn = false;
        // Removing all three handlers lets only the first event start the fade-out.
        SceneManager.sceneLoaded -= startFadeOut;
        mPanelNavigator.onPanelOpened -= startFadeOut;
        mPanelNavigator.onPanelExited -= startFadeOut;
        animator.SetTrigger("out");
    }

    public void hide()
    {
        gameObject.SetActive(false);

    }

    
}
