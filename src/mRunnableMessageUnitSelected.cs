/*
 * Unit selection message. On the receiving side, the stored host flag is compared with the
 * receiver's own role: a true flag gives true on the host and false on the peer.
 */
using System;
using UnityEngine;

[Serializable]
public class mRunnableMessageUnitSelected : mNetworkRunnableMessage {

    private int unitId;
    private bool host;


    public mRunnableMessageUnitSelected(int unitId, bool host) {
        this.unitId = unitId;
        this.host = host;
    }

    public override void runMessage() {
        mGameController.instance.unitSelected(ConnectionController.getInstance().isHost() == host, unitId);
    }
}
