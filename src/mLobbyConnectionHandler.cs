/// <summary>
/// Lobby messaging: sends level records to the co-player and ready state and countdown start as
/// runnable messages, and on disconnect leaves the room, cancels matchmaking and tells the level
/// detail screen if it exists.
/// </summary>
public class mLobbyConnectionHandler : mNetworkConnectionHandler {

    public static mLobbyConnectionHandler instance;

    protected override void Awake() {
        base.Awake();
        instance = this;
    }

    public void sendRecordData(int stars, int clonesRecord) {
        sendRunnableMessageToCoplayer(new mCoopLevelHighscoreRunnableMessage(stars, clonesRecord), true);
    }

    public void sendReadyMessage(bool host, bool ready) {
        sendRunnableMessage(new mPlayerReadyRunnableMessage(host, ready), true);
    }

    public void sendStartingMessage() {
        sendRunnableMessage(new mStartCountdownRunnableMessage(), true);
    }

    public override void onDisconnect(string reason) {
        base.onDisconnect(reason);
        ConnectionController.getInstance().LeaveRoomAndCancelMatchmaking();
        if (mCoopLevelDetailController.instance != null) {
            mCoopLevelDetailController.instance.otherPlayerDisconnected();
        }
    }
}
