/*
 * Base for a scene's navigation object. Awake publishes it as the static Instance, so the most
 * recently awakened navigator wins, and resets timeScale to 1. Escape calls the subclass's GoBack.
 * The quest and friend-selection panels are built from Resources inside a transition callback and
 * use this object's Camera for their canvas.
 */
using UnityEngine;

public abstract class mSceneNavigator : MonoBehaviour
{
    public static mSceneNavigator Instance;

    /// <summary>
    /// Set by panels through setBackButtonLocked; this class's Update does not read it, but
    /// subclasses can.
    /// </summary>
    protected bool backButtonLocked = false;

    protected virtual void Awake()
    {
        Instance = this;
        Time.timeScale = 1f;
    }

    public void setBackButtonLocked(bool locked)
    {
        backButtonLocked = locked;
    }

    protected virtual void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            GoBack();
        }
    }

    public void showQuests()
    {
        Singleton<mSceneTransitionManager>.Instance.goToScene(-1, openQuests);
    }

    private void openQuests()
    {
        GameObject questsPanel = Instantiate<GameObject>(Resources.Load<GameObject>("prefabs/ui/Quests"));
        Canvas c = questsPanel.GetComponent<Canvas>();
        // Uses the Camera on this same GameObject; without one, GetComponent returns null.
        c.worldCamera = GetComponent<Camera>();
    }

    public void GoToShopCoins()
    {
        goToShop(ShopNavigator.Page.COINS);
    }

    public void GoToShopDna()
    {
        goToShop(ShopNavigator.Page.DNA);
    }

    protected virtual void goToShop(ShopNavigator.Page page)
    {
        mSceneManager.goToShop();
        ShopNavigator.page = page;
        Singleton<mSceneTransitionManager>.Instance.goToScene(ShopNavigator.SCENE_INDEX);
    }

    public void showFriendSelection()
    {
        Singleton<mSceneTransitionManager>.Instance.goToScene(-1, openFriendSelection);
    }

    private void openFriendSelection()
    {
        GameObject friendsPanel = Instantiate<GameObject>(Resources.Load<GameObject>("prefabs/ui/FriendsSelection"));
        friendsPanel.GetComponent<Canvas>().worldCamera = GetComponent<Camera>();
    }

    public void purchaseUnlockMissions()
    {
        Singleton<IAPManager>.Instance.startPurchase("missionsunlock");
    }

    public abstract void GoBack();
}
