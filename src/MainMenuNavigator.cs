/*
 * Main menu navigator: at start it may open the ads-choice dialog and show an interstitial, and it
 * gates the multiplayer entry on ban and unlock state.
 */
using UnityEngine;

public class MainMenuNavigator : mSceneNavigator
{
    public static MainMenuNavigator instance;
    public static bool banned = false;

    [SerializeField]
    private GameObject multiplayerLockedPanel;
    [SerializeField]
    private AdsEnablingDialogController adsEnablingDialog;

    protected override void Awake()
    {
        base.Awake();
        instance = this;
    }

    private void Start()
    {
        if (!Singleton<AdsManager>.Instance.hasSetAds())
        {
            StartCoroutine(adsEnablingDialog.setAds());
        }
        // At start, an interstitial is shown if the ads manager reports the interstitial zone as
        // entered.
        if (Singleton<AdsManager>.Instance.interstitialZoneEntered())
        {
            Singleton<ChartboostManager>.Instance.showInterstitial();
        }
    }

    public void GoPlayMulti()
    {
        // A banned player gets no response at all, not even the locked panel.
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
        // Back from the main menu quits the application unless the back button is locked.
        if (!backButtonLocked)
            Application.Quit();
    }
}
