/*
 * Mission select navigator that announces its opening through a global callback, shows
 * hero-unlocked tips on request, and returns to scene 0 on back.
 */
using UnityEngine;

public class MissionsSelectNavigator : mSceneNavigator
{
    public static MissionsSelectNavigator instance;

    [SerializeField]
    private TipManager heroUnlockedTips;

    protected override void Awake()
    {
        base.Awake();
        instance = this;
    }

    private void Start()
    {
        // The callback is optional, so it is invoked only when something has subscribed.
        if (Singleton<GlobalCallbacksManager>.Instance.onMissionSelectOpened != null)
            Singleton<GlobalCallbacksManager>.Instance.onMissionSelectOpened();
    }

    public void showHeroUnlockedTips()
    {
        heroUnlockedTips.gameObject.SetActive(true);
        heroUnlockedTips.StartTip();
    }

    public override void GoBack()
    {
        if (!backButtonLocked)
            Singleton<mSceneTransitionManager>.Instance.goToScene(0);
    }
}
