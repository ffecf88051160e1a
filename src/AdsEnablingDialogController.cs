/*
 * Shows a dialog and polls each frame until enableAds records the player's choice. It then saves
 * the choice through AdsManager, plays the "out" animation and hides itself after one unscaled
 * second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AdsEnablingDialogController : MonoBehaviour {

    bool adsSet;
    bool adsEnabled;

    public IEnumerator setAds() {
        gameObject.SetActive(true);

        while(!adsSet)
        {
            yield return null;
        }
        Singleton<AdsManager>.Instance.setAdsOn(adsEnabled);
        GetComponent<Animator>().SetBool("out",true);
        yield return new WaitForSecondsRealtime(1f);

        gameObject.SetActive(false);
    }

    public void enableAds(bool enabled) {
        adsSet = true;
        adsEnabled = enabled;
    }

	
}
