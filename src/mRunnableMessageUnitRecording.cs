/*
 * Carries a unit's movement recording and whether it came from the host. When run, it adds the
 * recording to the cloning manager and tells the controller that the co-player died and is synced.
 * This requires the game controller to be an mCoopGameController.
 */
using System;
using UnityEngine;

[Serializable]
public sealed class mRunnableMessageUnitRecording : mNetworkRunnableMessage {

    private mUnitMovementsRecord recording;
    private bool fromHost;


    public mRunnableMessageUnitRecording(mUnitMovementsRecord recording, bool host) {
        this.recording = recording;
        fromHost = host;
    }

    public override void runMessage() {
        mCloningManager.instance.addRecording(recording, fromHost);
        ((mCoopGameController)mGameController.instance).coplayerDiedAndSynced();
    }   

}
