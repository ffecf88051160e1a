/*
 * Base for panels opened over a scene. Start raises onPanelOpened and locks the back button on
 * mSceneNavigator.Instance, which must already be set. hide runs exit as a transition callback,
 * which unlocks and destroys the panel.
 */
using UnityEngine;

public abstract class mPanelNavigator : MonoBehaviour
{
	public static System.Action onPanelOpened;
	public static System.Action onPanelExited;

	protected virtual void Start()
	{
		if (onPanelOpened != null)
			onPanelOpened();

		mSceneNavigator.Instance.setBackButtonLocked (true);
	}

	public virtual void hide()
	{
		Singleton<mSceneTransitionManager>.Instance.goToScene(-1, exit);
    }

    protected virtual void exit()
	{
		if (onPanelExited != null)
			onPanelExited();

		mSceneNavigator.Instance.setBackButtonLocked(false);

		Destroy(this.gameObject);
	}
}
