/*
 * Relays animationEnded to the transition controller, so an animation event raised on this object
 * reaches it.
 */
using UnityEngine;

public class mSceneTransitionHiderController : MonoBehaviour {

    [SerializeField]
    private mSceneTransitionAnimationController controller;

    public void animationEnded()
    {
        controller.animationEnded();
    }
}
