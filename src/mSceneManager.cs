/*
 * Static helpers for coop mission flow. Start, restart, exit and next-round all clear network
 * state. All but next-round also reset cloning, money, preview and options state, and events let
 * other code react.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class mSceneManager
{
	public static System.Action onStartCoopMission;
 	public static System.Action onExitCoopMission;
	public static System.Action onStartNextCoopRound;

    public static void playNextCoopRound()
    {
		mNetworkBehaviour.clearState();
		
		// Invoked without a null check, so a subscriber must be registered first.
		onStartNextCoopRound();
    }
    
	public static void exitFromCoopMission()
	{
		// A mission left at another time scale does not carry it into the next scene.
		Time.timeScale = 1f;

        mNetworkBehaviour.clearState();
        mCloningManager.clearCloningState();
        mMoneyManager.clearState();
        mCoopGameController.showPreview = true;
        mUiManager.optionsDisplayed = false;

		onExitCoopMission ();			
	}

    public static void restartCoopMission()
    {
		mNetworkBehaviour.clearState();
		mCloningManager.clearCloningState();
		mMoneyManager.clearState();
		mCoopGameController.showPreview = true;
		mUiManager.optionsDisplayed = false;
    }

	public static void startCoopMission()
	{
			mNetworkBehaviour.clearState();
			mCloningManager.clearCloningState();
            mMoneyManager.clearState();
			mCoopGameController.showPreview = true;
			mUiManager.optionsDisplayed = false;

			if (onStartCoopMission != null)
				onStartCoopMission();
	}

	public static int getCurrentBuildIndex()
	{
		return SceneManager.GetActiveScene().buildIndex;
	}

	public static void changeScene(int buildIndex)
	{
		Singleton<mSceneTransitionManager>.Instance.goToScene(buildIndex);
	}

	public static void goToShop()
    {
        // Records only the return scene; the caller performs the transition, as
        // mSceneNavigator.goToShop does.
        ShopNavigator.from = getCurrentBuildIndex();
	}
}
