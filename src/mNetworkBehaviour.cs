/*
 * Gives each instance a counter id in Awake and keeps a static table from id to instance, so
 * processNetworkBehaviourMessage can hand an incoming message to the instance it names. Sending
 * stamps the message with that id, sends it under event code 2 unless offline, and can loop it
 * back to this instance. Ids line up between the two sides only if both create their behaviours in
 * the same order.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class mNetworkBehaviour : MonoBehaviour {

    public static bool OFFLINE_MODE;

    private static Dictionary<int, mNetworkBehaviour> behaviours = new Dictionary<int, mNetworkBehaviour>();
    private static int nextId;

    private int networkId;
    private bool authoritySet;
    private bool localAuthority;

    protected virtual void Awake() {
        networkId = nextId++;
        behaviours[networkId] = this;
    }

    public static void clearState() {
        behaviours.Clear();
        nextId = 0;
    }

    public static void processNetworkBehaviourMessage(mNetworkBehaviourMessage message) {
        mNetworkBehaviour behaviour;
        // The null check also skips destroyed Unity objects still in the table, because Unity's ==
        // treats them as null.
        if (behaviours.TryGetValue(message.getBehaviourId(), out behaviour) && behaviour != null) {
            behaviour.receiveNetworkMessage(message);
        }
    }

    public bool hasAuthority() {
        // An explicit setLocalAuthority call overrides the default, which gives authority when
        // offline or on the host.
        if (authoritySet) return localAuthority;
        return OFFLINE_MODE || ConnectionController.getInstance().isHost();
    }

    public void setLocalAuthority(bool on) {
        authoritySet = true;
        localAuthority = on;
    }

    protected mNetworkBehaviourMessage getBehaviourMessageBuilder(char category) {
        return new mNetworkBehaviourMessage(networkId, (byte)category);
    }

    protected mNetworkBehaviourMessage getBehaviourMessageBuilder(byte category) {
        return new mNetworkBehaviourMessage(networkId, category);
    }

    protected void sendNetworkBehaviourMessage(mNetworkBehaviourMessage message, bool reliable, bool sendToSelf) {
        byte[] data = message.getData();
        if (!OFFLINE_MODE) {
            ConnectionController.getInstance().sendData(data, 2, reliable, false);
        }
        if (sendToSelf) {
            receiveNetworkMessage(mNetworkBehaviourMessage.createMessage(data, reliable, 0));
        }
    }

    protected virtual void receiveNetworkMessage(mNetworkBehaviourMessage message) {
    }
}
