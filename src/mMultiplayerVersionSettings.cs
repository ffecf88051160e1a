using UnityEngine;

public class mMultiplayerVersionSettings : ScriptableObject {

    public int versionCode;

    public static mMultiplayerVersionSettings getSettings() {
        return Resources.Load<mMultiplayerVersionSettings>("Settings/MultiplayerVersionSettings");
    }
}
