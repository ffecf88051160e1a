/*
 * Keeps a UI Toggle matched to the AdsManager singleton's ads setting, polling every two unscaled
 * seconds from a coroutine started in Start, and greys out an image while ads are off.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class AdsToggleManager : MonoBehaviour
{
    [SerializeField]
    private Image image;
    [SerializeField]
    private Material grayscale;
    private Toggle toggle;
	// Use this for initialization
	void Awake ()
    {
        toggle = GetComponent<Toggle>();
	}
    void Start()
    {
        StartCoroutine(updateRoutine());
    }
    IEnumerator updateRoutine()
    {
        while (true)
        {
            // Only a mismatch triggers changed(), so a steady state does no work.
            if (toggle.isOn != Singleton<AdsManager>.Instance.isAdsOn())
            {
                toggle.isOn = Singleton<AdsManager>.Instance.isAdsOn();
                // Writes the same value back to AdsManager and refreshes the image material.
                changed();
            }
            // check every 2 secs
            yield return new WaitForSecondsRealtime(2);
        }
    }
    public void changed()
    {
        Singleton<AdsManager>.Instance.setAdsOn(toggle.isOn);
        // A null material makes the Image use its default look, so only the ads-off state shows
        // grayscale.
        image.material = toggle.isOn ? null : grayscale; 
    }

	
}
