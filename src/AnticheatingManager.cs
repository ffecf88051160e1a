/*
 * Watches player progress and spending through game callbacks and one delayed check. Any value
 * outside a fixed limit calls ban, which flags the menu, leaves an online match, returns to scene
 * 0, asks the backend to stop the account and wipes local preferences. The login, skirmish and
 * shop checks only run once initialise has subscribed them. The level check runs once, 10 after
 * Start, through Invoker.
 */
using MovementEffects;
using UnityEngine;

public class AnticheatingManager : Singleton<AnticheatingManager> {

    public void initialise() {
        Singleton<PlayfabManager>.Instance.onLoggedIn += onUserLoggedIn;

        Singleton<GlobalCallbacksManager>.Instance.onSkirmishMissionAwake += skirmishStarted;
        Singleton<GlobalCallbacksManager>.Instance.onMultiplayerUnitSelected += skirmishUnitSelected;

        Singleton<GlobalCallbacksManager>.Instance.onUnitUpgradedShop += unitUpgraded;
    }

    private void Start() {
        Invoker.InvokeDelayed(checkUnusualLevels, 10);
    }

    private void unitUpgraded(int unitId, int price, int level) {
        // A shop upgrade priced under 20 bans: 19 bans, 20 does not.
        if (price < 20) {
            ban();
        }
    }

    private void skirmishUnitSelected(int unitId, int round) {
        // Only round 2 is checked, so picking unit 16, 10, 12 or 13 in another round passes.
        if(round == 2) {
            if(unitId == 16) {
                ban();
            }else if(unitId == 10) {
                ban();
            }else if(unitId == 12) {
                ban();
            }else if(unitId == 13) {
                ban();
            }
        }
    }

    private void skirmishStarted(bool arg1, bool arg2) {
        if(mMoneyManager.instance.getMoney() > 1000){
            ban();
        }
    }

    private void onUserLoggedIn() {
        checkUnusualCurrency();
    }

    private void checkUnusualCurrency() {
        if (Singleton<CurrencyManager>.Instance.GetCurrentCoins() > 999999) {
            ban();
        }else if(Singleton<CurrencyManager>.Instance.GetCurrentDNA() > 9999999) {
            ban();
        }
    }

    private void checkUnusualLevels() {
        // Only players with playtime of at most 72000 who have never spent are checked. A single
        // unit at level 9 is enough, and each further match calls ban again inside the loop.
        if(Singleton<mUserProgressManager>.Instance.getTimePlayed() <= 72000 && !Singleton<IAPManager>.Instance.IAP_HAS_SPENT.getBool()) {
            foreach(Unit unit in UnitsSettings.getSettings().getUnits()) {
                if(Singleton<mUserProgressManager>.Instance.getUnitLevel(unit.unit.UnitId) == 9) {
                    ban();
                }
            }
        }
    }

    public void ban() {
        Debug.Log("banán");

        MainMenuNavigator.banned = true;

        // When scene 0 is already loaded nothing is changed. Otherwise the room and matchmaking
        // are left first, if a connection controller exists.
        if (mSceneManager.getCurrentBuildIndex() != 0) {

            if (ConnectionController.getInstance() != null) {
                ConnectionController.getInstance().LeaveRoomAndCancelMatchmaking(false);
                ConnectionController.getInstance().exit();
            }

            mSceneManager.changeScene(0);
        }

        // A failing backend call is swallowed so that PlayerPrefs are still deleted.
        try {
            Singleton<PlayfabManager>.Instance.banYourself();
        } catch (System.Exception) {

        }

        PlayerPrefs.DeleteAll();
    }

}
