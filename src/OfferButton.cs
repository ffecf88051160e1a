/*
 * Forwards a button press to the shared ads manager to open its offer wall.
 */
using UnityEngine;

public class OfferButton : MonoBehaviour {

    public void pressed() {
        Singleton<AdsManager>.Instance.showOfferWall();
    }
}
