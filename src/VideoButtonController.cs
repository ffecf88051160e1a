/*
 * Rewarded-video button that stays visible, enabled and labelled only while AdsManager reports
 * that a coin video can play, and hides itself otherwise. Availability is checked on Awake and
 * again after each click.
 */
using UnityEngine;
using UnityEngine.UI;

public class VideoButtonController : MonoBehaviour {
    [SerializeField] Text label;

    void Awake() {
        checkAvailability();
    }

    public void clicked() {
        Singleton<AdsManager>.Instance.showCoinRewardedVideo();
        // The re-check also requests the next video through TapjoyManager when none is loaded.
        checkAvailability();
    }

    void checkAvailability()
    {
        if(Singleton<AdsManager>.Instance.canPlayCoinRewardedVideo())
        {
            GetComponent<Button>().interactable = true;
            label.text = "watch video";
            gameObject.SetActive(true);
        }
        else
        {
            GetComponent<Button>().interactable = false;
            label.text = "unavailable";
            // Nothing in this class checks again while the object is hidden, so something else
            // must reactivate it.
            gameObject.SetActive(false);
        }
    }
}
