/*
 * Wraps the Tapjoy SDK placements. Each placement is created lazily by a SetPlacement helper that
 * also requests content when none is loaded, and the public show and can methods call those
 * helpers before checking readiness. While enabled, it subscribes to the static SDK events. After
 * a successful connect it prefetches every placement, and the app-launch content is shown on
 * arrival only in scene build index 0. Earned virtual currency is credited as coins, while
 * purchase and reward action requests are simply completed. Mission select uses one of two
 * placements, depending on the player's ad opt-in.
 */
using UnityEngine;

public class TapjoyManager : Singleton<TapjoyManager> {
    #region Placements
    /// <summary>
    /// Each starts null and is created on first need by its SetPlacement helper, or by
    /// ShowPlacementAppLaunch.
    /// </summary>
    TapjoyUnity.TJPlacement AppLaunchPlacement;
    TapjoyUnity.TJPlacement ShopLaunchPlacement;
    TapjoyUnity.TJPlacement MissionSelectPlacement;
    TapjoyUnity.TJPlacement MultiLobbyPlacement;
    TapjoyUnity.TJPlacement MissionSelectPlacementAdsOn;
    TapjoyUnity.TJPlacement VideoAdPlacement;
    TapjoyUnity.TJPlacement OfferwallPlacement;
    #endregion

    bool isConnected = false;

    public void initialise() {

    }

    #region Ads

    /// <summary>
    /// The first call creates the placement if needed. If content is no longer ready after showing,
    /// the second call requests fresh content for next time.
    /// </summary>
    public void showOfferwall() {
        SetPlacementOfferwall();
        OfferwallPlacement.ShowContent();
        SetPlacementOfferwall();
    }

    public bool canShowOfferwall() {
        SetPlacementOfferwall();
        return OfferwallPlacement.IsContentReady();
    }

    /// <summary>
    /// Precondition: VideoAdPlacement must already exist, as created by canPlayRewardedVideo or by
    /// a successful connect.
    /// </summary>
    public void playRewardedVideo() {
        VideoAdPlacement.ShowContent();
    }

    /// <summary>
    /// When no video is loaded, this also starts a request, so polling it keeps a video loading.
    /// </summary>
    public bool canPlayRewardedVideo() {
        SetPlacementVideoAd();
        return VideoAdPlacement.IsContentReady();
    }

    #endregion

    public void ShowPlacementAppLaunch()
    {
        if (AppLaunchPlacement == null)
        {
            AppLaunchPlacement = TapjoyUnity.TJPlacement.CreatePlacement("APP_LAUNCH");
        }
        // Content is only requested here; HandlePlacementContentReady decides whether to show it
        // once it arrives.
        AppLaunchPlacement.RequestContent();
    }

    public void ShowPlacementShopLaunch()
    {
        SetPlacementShopLaunch();
        // Shows only content that is already loaded; otherwise the request just started by the
        // helper serves a later call.
        if (ShopLaunchPlacement.IsContentReady())
        {
            ShopLaunchPlacement.ShowContent();
        }
    }

    #region Recording Purchases
    public void ShowPlacementMultiLobby()
    {
        SetPlacementMLobby();
        if (MultiLobbyPlacement.IsContentReady())
        {
            MultiLobbyPlacement.ShowContent();
        }
    }

    public void ShowPlacementMissionSelect()
    {
        SetPlacementMissionSelect();

        // The placement is chosen by the current opt-in. If it is not ready nothing is shown,
        // because the other placement is never used as a fallback.
        if(Singleton<AdsManager>.Instance.isAdsOn() && MissionSelectPlacementAdsOn.IsContentReady())
        {
            MissionSelectPlacementAdsOn.ShowContent();
        }
        else if(!Singleton<AdsManager>.Instance.isAdsOn() && MissionSelectPlacement.IsContentReady())
        {
            MissionSelectPlacement.ShowContent();
        }
    }

    public void TrackPurchase(string product, string currency, double price)
    {
        TapjoyUnity.Tapjoy.TrackPurchase(product, currency, price, null);
    }
    #endregion

    #region Tapjoy Handlers
    /// <summary>
    /// Credits the full amount as coins whatever currencyName is, then shows the earned-coins
    /// dialog with that amount.
    /// </summary>
    void HandleEarnedCurrency(string currencyName, int amount)
    {
        CurrencyManager.Instance.AddCoins(amount);
        mCoinsEarnedDialogController.show(amount, null);
    }

    void HandleOnPurchaseRequest(TapjoyUnity.TJPlacement placement, TapjoyUnity.TJActionRequest request, string productId)
    {
        Debug.Log("C#: HandleOnPurchaseRequest");
        // The request is completed immediately and only logged; no purchase or item is granted
        // here.
        request.Completed();
    }
    void HandleOnRewardRequest(TapjoyUnity.TJPlacement placement, TapjoyUnity.TJActionRequest request, string itemId, int quantity)
    {
        Debug.Log("C#: HandleOnRewardRequest");
        request.Completed();
    }

    /// <summary>
    /// These are static SDK events, so OnDisable must remove exactly the same handlers, or
    /// callbacks would keep reaching a disabled manager.
    /// </summary>
    void OnEnable()
    {
        TapjoyUnity.Tapjoy.OnConnectSuccess += HandleConnectSuccess;
        TapjoyUnity.TJPlacement.OnContentReady += HandlePlacementContentReady;

        TapjoyUnity.Tapjoy.OnEarnedCurrency += HandleEarnedCurrency;
        TapjoyUnity.TJPlacement.OnPurchaseRequest += HandleOnPurchaseRequest;
        TapjoyUnity.TJPlacement.OnRewardRequest += HandleOnRewardRequest;
    }

    void OnDisable()
    {
        TapjoyUnity.Tapjoy.OnConnectSuccess -= HandleConnectSuccess;
        TapjoyUnity.TJPlacement.OnContentReady -= HandlePlacementContentReady;

        TapjoyUnity.Tapjoy.OnEarnedCurrency -= HandleEarnedCurrency;
        TapjoyUnity.TJPlacement.OnPurchaseRequest -= HandleOnPurchaseRequest;
        TapjoyUnity.TJPlacement.OnRewardRequest -= HandleOnRewardRequest;
    }

    void HandleConnectSuccess()
    {
        // The mission-select prefetch follows the opt-in at connect time. The other variant is
        // created only when ShowPlacementMissionSelect runs after the opt-in changes.
        ShowPlacementAppLaunch();
        SetPlacementShopLaunch();
        SetPlacementMissionSelect();
        SetPlacementVideoAd();
        SetPlacementOfferwall();
        SetPlacementMLobby();
        isConnected = true;
    }

    /// <summary>
    /// Same pattern as the other helpers: create once, then request only when nothing is loaded, so
    /// content that is already loaded is not requested again.
    /// </summary>
    void SetPlacementOfferwall()
    {
        if (OfferwallPlacement == null)
        {
            OfferwallPlacement = TapjoyUnity.TJPlacement.CreatePlacement("OFFERWALL");
        }

        if (!OfferwallPlacement.IsContentReady())
        {
            OfferwallPlacement.RequestContent();
        }
    }

    void SetPlacementShopLaunch()
    {
        if (ShopLaunchPlacement == null)
        {
            ShopLaunchPlacement = TapjoyUnity.TJPlacement.CreatePlacement("SHOP_LAUNCH");
        }

        if (!ShopLaunchPlacement.IsContentReady())
        {
            ShopLaunchPlacement.RequestContent();
        }
    }

    void SetPlacementMLobby()
    {
        if (MultiLobbyPlacement == null)
        {
            MultiLobbyPlacement = TapjoyUnity.TJPlacement.CreatePlacement("MULTI_LOBBY");
        }

        if (!MultiLobbyPlacement.IsContentReady())
        {
            MultiLobbyPlacement.RequestContent();
        }
    }

    void SetPlacementMissionSelect()
    {
        if (Singleton<AdsManager>.Instance.isAdsOn())
        {
            if (MissionSelectPlacementAdsOn == null)
            {
                MissionSelectPlacementAdsOn = TapjoyUnity.TJPlacement.CreatePlacement("MISSION_SELECT_ADS_ON");
            }

            if (!MissionSelectPlacementAdsOn.IsContentReady())
            {
                MissionSelectPlacementAdsOn.RequestContent();
            }
        }
        else
        {
            if (MissionSelectPlacement == null)
            {
                MissionSelectPlacement = TapjoyUnity.TJPlacement.CreatePlacement("MISSION_SELECT");
            }

            if (!MissionSelectPlacement.IsContentReady())
            {
                MissionSelectPlacement.RequestContent();
            }
        }
    }

    void SetPlacementVideoAd()
    {
        if (VideoAdPlacement == null)
        {
            VideoAdPlacement = TapjoyUnity.TJPlacement.CreatePlacement("VideoAdClicked");
        }

        if (!VideoAdPlacement.IsContentReady())
        {
            VideoAdPlacement.RequestContent();
        }
    }

    void HandlePlacementContentReady(TapjoyUnity.TJPlacement placement)
    {
        // Only the app-launch placement is shown automatically on arrival, and only while
        // mSceneManager reports build index 0; other placements wait for their Show methods.
        if (placement == AppLaunchPlacement)
        {
            if (mSceneManager.getCurrentBuildIndex() == 0)
                placement.ShowContent();
        }
    }
    #endregion
}
