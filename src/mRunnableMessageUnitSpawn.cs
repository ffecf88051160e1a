/*
 * Spawn message whose unit id and host flag are passed unchanged to spawnUnit on the receiving
 * game controller.
 */
using System;
using UnityEngine;

[Serializable]
public class mRunnableMessageUnitSpawn : mNetworkRunnableMessage {

    private int unitId;
    private bool host;


    public mRunnableMessageUnitSpawn(int unitId, bool host) {
        this.unitId = unitId;
        this.host = host;
    }

    public override void runMessage() {
        mGameController.instance.spawnUnit(unitId, host);
    }
}
