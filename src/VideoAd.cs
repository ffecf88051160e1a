/*
 * Shows one group of objects and enables the attached Button when AdsManager reports a coin
 * rewarded video can play, or shows the other group and disables the Button when it cannot.
 * Availability is checked once in Start and then every 121 frames from Update. Pressing the Button
 * asks AdsManager to show the video.
 */
using UnityEngine;
using UnityEngine.UI;

public class VideoAd : MonoBehaviour
{
    public GameObject[] whenReady;
    public GameObject[] whenNotReady;
    /// <summary>
    /// Frame counter for the periodic recheck.
    /// </summary>
    int x;
    public int reward = 50;
    /// <summary>
    /// Measured in frames, not seconds, so the real interval depends on frame rate.
    /// </summary>
    int checkEveryX = 120;
    void Start()
    {
        checkVideo();
    }
    void checkVideo()
    {
        if(Singleton<AdsManager>.Instance.canPlayCoinRewardedVideo())
        {
            foreach (GameObject o in whenReady)
            {
                o.SetActive(true);
            }
            foreach (GameObject o in whenNotReady)
            {
                o.SetActive(false);
            }
            GetComponent<Button>().interactable = true;
        }
        else
        {
            foreach (GameObject o in whenNotReady)
            {
                o.SetActive(true);
            }
            foreach (GameObject o in whenReady)
            {
                o.SetActive(false);
            }
            GetComponent<Button>().interactable = false;
        }
    }
    public void pressed()
    {
        Singleton<AdsManager>.Instance.showCoinRewardedVideo();
    }
    private void Update()
    {
        x++;
        // x is reset when it reaches 121, so with checkEveryX at 120 a check runs every 121
        // frames.
        if (x > checkEveryX)
        {
            x = 0;
            checkVideo();
        }
    }

}
