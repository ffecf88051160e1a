/*
 * Asset holding a version number and URL, loaded from Resources on every getSettings call.
 */
using UnityEngine;

public class mMultiplayerVersionSettings : ScriptableObject {

    public int versionCode;

    public string versionUrl;

    public static mMultiplayerVersionSettings getSettings() {
        return Resources.Load<mMultiplayerVersionSettings>("Settings/MultiplayerVersionSettings");
    }
}
