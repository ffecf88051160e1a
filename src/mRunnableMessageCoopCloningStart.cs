/*
 * Network message that starts cloning on the receiving co-op game controller.
 */
using System;
using UnityEngine;

[Serializable]
public class mRunnableMessageCoopCloningStart : mNetworkRunnableMessage {

    public override void runMessage() {
        mCoopGameController.getInstance().startCloning();
    }
}
