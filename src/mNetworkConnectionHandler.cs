/*
 * Sends and runs whole message objects between players. A message is serialized with
 * BinaryFormatter and sent under event code 1; on arrival it is deserialized and its runMessage is
 * called. The most recently awakened handler is kept as the current one. The two send methods
 * differ only in the last flag passed to sendData.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

public abstract class mNetworkConnectionHandler : MonoBehaviour {

    private const byte RUNNABLE_MESSAGE = 1;

    private static mNetworkConnectionHandler current;

    protected virtual void Awake() {
        current = this;
    }

    public static mNetworkConnectionHandler getCurrent() {
        return current;
    }

    public virtual void handleMessage(byte[] data, byte eventCode, bool reliable) {
        // Any other event code is left to overriding methods.
        if (eventCode == RUNNABLE_MESSAGE) {
            using (MemoryStream stream = new MemoryStream(data)) {
                ((mNetworkRunnableMessage)new BinaryFormatter().Deserialize(stream)).runMessage();
            }
        }
    }

    public virtual void onDisconnect(string reason) {
        Debug.Log("Disconnected: " + reason);
    }

    public void sendRunnableMessage(mNetworkRunnableMessage message, bool reliable) {
        ConnectionController.getInstance().sendData(serialize(message), RUNNABLE_MESSAGE, reliable, true);
    }

    public void sendRunnableMessageToCoplayer(mNetworkRunnableMessage message, bool reliable) {
        ConnectionController.getInstance().sendData(serialize(message), RUNNABLE_MESSAGE, reliable, false);
    }

    private static byte[] serialize(mNetworkRunnableMessage message) {
        using (MemoryStream stream = new MemoryStream()) {
            new BinaryFormatter().Serialize(stream, message);
            return stream.ToArray();
        }
    }
}
