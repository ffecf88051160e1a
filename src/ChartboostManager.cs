/*
 * Wraps the Chartboost SDK to show interstitials at the main menu location and rewarded videos at
 * the Quests location. A single pending callback is kept, and the SDK's completion event fires it
 * once.
 */
using System;
using ChartboostSDK;

public class ChartboostManager : Singleton<ChartboostManager>
{
    private Action videoRewardAction;

    public void initialise()
    {
    }

    private void Start()
    {
        // The handler is subscribed here before the first video is cached, so a completed rewarded
        // video reaches rewardedVideoCompleted.
        Chartboost.didCompleteRewardedVideo += rewardedVideoCompleted;
        Chartboost.cacheRewardedVideo(CBLocation.Quests);
    }

    private void OnApplicationPause(bool isPaused)
    {
    }

    public void showInterstitial()
    {
        Chartboost.showInterstitial(CBLocation.MainMenu);
    }

    public bool canShowOfferwall()
    {
        return false;
    }

    public void showOfferwall()
    {
    }

    public void showVideo(Action completed)
    {
        // Clearing the delegate first means only the latest caller is rewarded, and any earlier
        // pending callback is dropped.
        videoRewardAction = null;
        videoRewardAction += completed;
        Chartboost.showRewardedVideo(CBLocation.Quests);
    }

    public bool isVideoAvailable()
    {
        if (Chartboost.hasRewardedVideo(CBLocation.Quests))
        {
            return true;
        }

        // When no video is ready, caching starts so that a later check can succeed.
        Chartboost.cacheRewardedVideo(CBLocation.Quests);
        return false;
    }

    private void rewardedVideoCompleted(CBLocation location, int reward)
    {
        if (videoRewardAction != null)
        {
            videoRewardAction.Invoke();
        }

        // Cleared after the call so that one completion pays out only once.
        videoRewardAction = null;
    }
}
