/// <summary>
/// After base handling, it hands event code 2 to mNetworkBehaviour as a behaviour message. While
/// setBehaviourMessagesEnabled(false) is in effect, those messages are dropped, not queued. Other
/// codes are ignored here. A disconnect notifies the game controller.
/// </summary>
public abstract class mGameConnectionHandler : mNetworkConnectionHandler {

    private bool stopBehaviourMessages;

    public override void handleMessage(byte[] data, byte eventCode, bool reliable) {
        base.handleMessage(data, eventCode, reliable);


        switch (eventCode) {
            case 2:
                if (!stopBehaviourMessages) {
                    mNetworkBehaviour.processNetworkBehaviourMessage(mNetworkBehaviourMessage.createMessage(data, reliable, 0));
                }
                break;

            default:
                break;
        }
    }

    public override void onDisconnect(string reason) {
        base.onDisconnect(reason);
        mGameController.instance.otherPlayerDisconnected();
    }

    public void setBehaviourMessagesEnabled(bool enabled) {
        stopBehaviourMessages = !enabled;
    }

}
