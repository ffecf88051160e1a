/*
 * Serializable base for messages that are sent whole and run by runMessage on arrival.
 */
using System;

[Serializable]
public abstract class mNetworkRunnableMessage {

    public abstract void runMessage();
}
