/*
 * Shop scene navigator that opens a page chosen through static fields before loading and returns
 * to the scene index stored in from.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopNavigator : mSceneNavigator
{
    public enum Page { UNITS, COINS, DNA }

    public const int SCENE_INDEX = 2;

    public static ShopNavigator instance;
    public static int from;
    public static Page page = Page.UNITS;

    [SerializeField]
    private Toggle[] pageButtons;
    [SerializeField]
    private GameObject heroDetail;

    protected override void Awake()
    {
        base.Awake();
        instance = this;
    }

    private void Start()
    {
        showPage(page);
        // Resetting after use makes later openings default to units unless a caller sets page
        // again.
        page = Page.UNITS;
    }

    private void showPage(Page page)
    {
        // Toggles are indexed by the enum's order, so pageButtons must list units, coins and DNA
        // in that order.
        pageButtons[(int)page].isOn = true;
    }

    protected override void goToShop(Page page)
    {
        showPage(page);
    }

    public void showHeroDetail(bool leaveOnBack)
    {
        heroDetail.SetActive(true);
    }

    public override void GoBack()
    {
        if (backButtonLocked)
            return;

        // Back closes an open hero detail first and leaves the scene only on a second press.
        if (heroDetail.activeSelf)
        {
            heroDetail.SetActive(false);
            return;
        }
        Singleton<mSceneTransitionManager>.Instance.goToScene(from);
    }
}
