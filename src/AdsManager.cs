/*
 * Fronts the ad providers. It persists the player's opt-in as a 0/1 int under "EnabledAds", gates
 * interstitials on that opt-in plus a time interval, and forwards offerwall and video requests to
 * TapjoyManager or ChartboostManager. Interstitial timing is kept in memory and measured with
 * Time.realtimeSinceStartup, so it restarts each session; only the first-ever-interstitial flag is
 * persisted.
 */
using System;
using UnityEngine;

public class AdsManager : Singleton<AdsManager>
{
    // interstitials
    private bool seenInterstitial = false;

    private float lastInterStitialSeenTime;
    /// <summary>
    /// Seconds (ten minutes) that must pass after a recorded interstitial before another is
    /// allowed.
    /// </summary>
    private const float INTERSTITIAL_INTERVAL = 600;

    bool playedRewardedVideo = false;
    float lastTimePlayedVideo;
    const float REWARDED_VIDEO_INTERVAL = 300;

    public void initialise() {
        TapjoyManager.Instance.initialise();
    }

    public void setAdsOn(bool on) {
        if(on)
        {
            PlayerPrefs.SetInt("EnabledAds", 1);
        }
        else
        {
            PlayerPrefs.SetInt("EnabledAds", 0);
        }
    }

    public bool isAdsOn() {
        // Until the player has chosen, ads count as off, so interstitialZoneEntered returns false.
        if(!PlayerPrefs.HasKey("EnabledAds"))
        {
            return false;
        }
        if(PlayerPrefs.GetInt("EnabledAds") == 1)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public bool hasSetAds() {
        return PlayerPrefs.HasKey("EnabledAds");
    }

    public void showOfferWall() {
        TapjoyManager.Instance.showOfferwall();
    }

    public bool canShowOfferwall() {
        return TapjoyManager.Instance.canShowOfferwall();
    }

    /// <summary>
    /// A true result tells the caller to show an interstitial now, and also records it as seen,
    /// which restarts the interval.
    /// </summary>
    public bool interstitialZoneEntered() {
        if(!isAdsOn())
            return false;

        if(shouldShowInterstitial()) {
            interstitialShown();
            return true;
        } else {
            return false;
        }
    }

    private void interstitialShown() {
        seenInterstitial = true;
        lastInterStitialSeenTime = Time.realtimeSinceStartup;
    }

    private bool shouldShowInterstitial() {
        // On the very first check ever, this marks an interstitial as just seen without showing
        // one, so the first is held back a full interval. For example, a first check at 30 s
        // returns false until after 630 s; in later sessions the key exists, so the first check
        // returns true at once.
        if(!PlayerPrefs.HasKey("firstTimeInterstitial"))
        {
            interstitialShown();
            PlayerPrefs.SetInt("firstTimeInterstitial", 1);
        }
        if(!seenInterstitial)
            return true;

        if(lastInterStitialSeenTime + INTERSTITIAL_INTERVAL < Time.realtimeSinceStartup)
            return true;

        return false;
    }
    #region Action Ads
    public void showActionIncentivizedVideoAd(Action viewed)
    {
        ChartboostManager.Instance.showVideo(viewed);
    }

    public bool canShowActionIncetivizedVideoAd() {
        return ChartboostManager.Instance.isVideoAvailable();
    }

    public void showCoinRewardedVideo() {
        playedRewardedVideo = true;
        lastTimePlayedVideo = Time.realtimeSinceStartup;
        TapjoyManager.Instance.playRewardedVideo();
    }

    public bool canPlayCoinRewardedVideo() {
        return TapjoyManager.Instance.canPlayRewardedVideo();
    }


    #endregion

}
