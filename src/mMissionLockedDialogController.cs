/*
 * Dialog for a locked mission: show activates it with the number of stars still needed, hide
 * deactivates it, and unlockAll passes the purchase to mSceneNavigator.
 */
using UnityEngine;
using UnityEngine.UI;

public class mMissionLockedDialogController : MonoBehaviour {

    [SerializeField]
    private Text starsLeft;

    public void show(int starsLeft)
    {
        gameObject.SetActive(true);
        this.starsLeft.text = "" + starsLeft;
    }

    public void hide()
    {
        gameObject.SetActive(false);
    }

    public void unlockAll()
    {
        mSceneNavigator.Instance.purchaseUnlockMissions();
    }
}
