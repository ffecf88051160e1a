/*
 * Network message that, when run, tells the co-op game controller that the other player restarted.
 */
using System;
using UnityEngine;

[Serializable]
public class mCoopGameRestartedRunnableMessage : mNetworkRunnableMessage {

    public override void runMessage() {
        mCoopGameController.getInstance().otherPlayerRestarted();
    }
}
