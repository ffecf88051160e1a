/*
 * Pauses a newly loaded scene until both players have loaded it. Start freezes time, drops
 * behaviour messages and announces its own role. Each side marks the host or the peer as loaded,
 * and any side that has seen both sends a both-loaded message. Running that message hides the
 * panel, re-enables behaviour messages and restores time. The static instance lets the nested
 * messages reach the panel.
 */
using System;
using UnityEngine;

public class mSceneWaitingPanelController : MonoBehaviour {
    protected static mSceneWaitingPanelController instance;
    private bool hostLoaded;
    private bool peerLoaded;
    private float preTimeScale;
    private bool hidden = false;

    protected virtual void Awake() {
        instance = this;
    }

    protected void Start() {
        // The current scale is saved before it is set to zero, so hidePanel restores whatever
        // scale was in effect.
        preTimeScale = Time.timeScale;
        Time.timeScale = 0;
        mGameController.instance.GameConnection.setBehaviourMessagesEnabled(false); //hack, there wont come any behaviour messages yet beforescene loaded.
        mGameController.instance.GameConnection.sendRunnableMessage(new mSceneLoadedRunnableMessage(ConnectionController.getInstance().isHost()), true);
    }

    protected void playerLoadedScene(bool host) {
        if (host) {
            hostLoaded = true;
        } else {
            peerLoaded = true;
        }
        // Each side that has recorded both players sends the message, so hidePanel may be reached
        // more than once.
        if (hostLoaded && peerLoaded) {
            mGameController.instance.GameConnection.sendRunnableMessage(new mSceneBothLoadedRunnableMessage(), true);
        }
    }


    protected void hidePanel() {
        // The hidden flag makes repeat calls harmless.
        if (hidden) return;
        mGameController.instance.GameConnection.setBehaviourMessagesEnabled(true);
        hostLoaded = false;
        peerLoaded = false;
        hidden = true;
        Time.timeScale = preTimeScale;
        gameObject.SetActive(false);
    }

    [Serializable]
    protected class mSceneLoadedRunnableMessage : mNetworkRunnableMessage {
        private bool host;

        internal mSceneLoadedRunnableMessage(bool host) {
            this.host = host;
        }

        public override void runMessage() {
            instance.playerLoadedScene(host); //both controllers see the same instance within static class.
        }

    }

    [Serializable]
    protected class mSceneBothLoadedRunnableMessage : mNetworkRunnableMessage {

        internal mSceneBothLoadedRunnableMessage() { }

        public override void runMessage() {
            instance.hidePanel();
        }
    }

}
