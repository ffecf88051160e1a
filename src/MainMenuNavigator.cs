using UnityEngine;

public class MainMenuNavigator : mSceneNavigator
{
    public static MainMenuNavigator instance;
    public static bool banned = false;

    [SerializeField]
    private GameObject multiplayerLockedPanel;

    protected override void Awake()
    {
        base.Awake();
        instance = this;
    }

    public void GoPlayMulti()
    {
        if (banned)
        {
            return;
        }
        if (!Singleton<mUserProgressManager>.Instance.isMultiplayerUnlocked())
        {
            multiplayerLockedPanel.SetActive(true);
        }
        else
        {
            Singleton<mSceneTransitionManager>.Instance.goToScene(mLobbyNavigator.SCENE_INDEX);
        }
    }

    public override void GoBack()
    {
        if (!backButtonLocked)
            Application.Quit();
    }
}
