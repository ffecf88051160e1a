/*
 * Button handler on the disconnected dialog that passes exit to the UI manager.
 */
using UnityEngine;

public class mDisconnectedDialogManager : MonoBehaviour {

    public void exit() {
        mUiManager.instance.exitPressed();
    }
}
