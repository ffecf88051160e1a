/*
 * Wraps Photon for two-player co-op: connecting, random matchmaking filtered by level, hidden
 * rooms for invitations, joining an invited room, and passing byte events to the current
 * mNetworkConnectionHandler. Each request stores its callback in a field. Photon's callback
 * messages later settle that callback through finishMatchmaking or finishJoin. matchLevel and
 * invitedPlayerId carry the request's data over to those callbacks. A disconnect fails any pending
 * request and notifies the handler.
 */
using System;
using ExitGames.Client.Photon;
using UnityEngine;

public class ConnectionController : Singleton<ConnectionController> {

    public enum MatchmakingResult { WAITING, SUCCESS, FAILED }

    /// <summary>
    /// The same key filters random joins and is stored on created rooms, and it is listed for the
    /// lobby so random joins can match on it.
    /// </summary>
    private const string LEVEL_PROPERTY = "level";
    private const byte MAX_PLAYERS = 2;

    private Action onConnected;
    private Action<MatchmakingResult> matchmakingCallback;
    private Action<bool> joinCallback;
    private int matchLevel;
    private string invitedPlayerId;

    public static ConnectionController getInstance() {
        return Instance;
    }

    void Awake() {
        // Subscribing here and unsubscribing in OnDestroy stops a destroyed instance from still
        // receiving events.
        PhotonNetwork.OnEventCall += onEvent;
    }

    void OnDestroy() {
        PhotonNetwork.OnEventCall -= onEvent;
    }

    public void connect(Action callback) {
        onConnected = callback;
        PhotonNetwork.playerName = Singleton<PlayfabManager>.Instance.getNickname();
        // Photon keeps clients with different version strings apart, so only clients with the same
        // version code meet.
        PhotonNetwork.ConnectUsingSettings("" + mMultiplayerVersionSettings.getSettings().versionCode);
    }

    public bool isConnected() {
        return PhotonNetwork.connected;
    }

    public bool isHost() {
        return PhotonNetwork.isMasterClient;
    }

    public Coplayer getCoplayer() {
        PhotonPlayer[] others = PhotonNetwork.otherPlayers;
        // A room holds two players, so the first other player is the co-player. It is null when
        // this player is alone.
        return others.Length == 0 ? null : new Coplayer(others[0].NickName);
    }

    public void findRandomCoopMatch(int level, Action<MatchmakingResult> callback) {
        matchmakingCallback = callback;
        matchLevel = level;
        invitedPlayerId = null;
        // A false return means the request could not be sent, so failure is reported at once. A
        // sent request that finds no room comes back through OnPhotonRandomJoinFailed.
        if (!PhotonNetwork.JoinRandomRoom(new Hashtable { { LEVEL_PROPERTY, level } }, MAX_PLAYERS)) {
            finishMatchmaking(MatchmakingResult.FAILED);
        }
    }

    public void invitePlayer(int level, string playerId, Action<MatchmakingResult> callback) {
        matchmakingCallback = callback;
        matchLevel = level;
        invitedPlayerId = playerId;
        // The room gets a unique GUID name and is hidden from the lobby, so only a player given
        // the name can join it. The invitation itself is sent in OnJoinedRoom.
        if (!PhotonNetwork.CreateRoom(Guid.NewGuid().ToString(), getRoomOptions(level, false), null)) {
            finishMatchmaking(MatchmakingResult.FAILED);
        }
    }

    public void acceptInvitation(Invitation invitation, Action<bool> callback) {
        joinCallback = callback;
        if (!PhotonNetwork.JoinRoom(invitation.room)) {
            finishJoin(false);
        }
    }

    /// <summary>
    /// All pending state is cleared before leaving, so no later callback settles the cancelled
    /// request. Only the matchmaking callback is told, with FAILED, and only when notify is true.
    /// </summary>
    public void LeaveRoomAndCancelMatchmaking(bool notify = true) {
        Action<MatchmakingResult> callback = matchmakingCallback;
        matchmakingCallback = null;
        joinCallback = null;
        invitedPlayerId = null;
        if (PhotonNetwork.inRoom) {
            PhotonNetwork.LeaveRoom();
        }
        if (notify && callback != null) {
            callback(MatchmakingResult.FAILED);
        }
    }

    public void exit() {
        PhotonNetwork.Disconnect();
    }

    public void sendData(byte[] data, byte eventCode, bool reliable, bool toSelf) {
        // With toSelf the event goes to every player in the room including this one; otherwise it
        // goes only to the others.
        PhotonNetwork.RaiseEvent(eventCode, data, reliable, new RaiseEventOptions { Receivers = toSelf ? ReceiverGroup.All : ReceiverGroup.Others });
    }

    private RoomOptions getRoomOptions(int level, bool visible) {
        return new RoomOptions {
            MaxPlayers = MAX_PLAYERS,
            IsVisible = visible,
            CustomRoomProperties = new Hashtable { { LEVEL_PROPERTY, level } },
            CustomRoomPropertiesForLobby = new string[] { LEVEL_PROPERTY }
        };
    }

    private void finishMatchmaking(MatchmakingResult result) {
        // The field is cleared before the call, so a later Photon callback cannot report a second
        // result for the same request.
        Action<MatchmakingResult> callback = matchmakingCallback;
        matchmakingCallback = null;
        if (callback != null) {
            callback(result);
        }
    }

    private void finishJoin(bool success) {
        Action<bool> callback = joinCallback;
        joinCallback = null;
        if (callback != null) {
            callback(success);
        }
    }

    private void onEvent(byte eventCode, object content, int senderId) {
        mNetworkConnectionHandler handler = mNetworkConnectionHandler.getCurrent();
        if (handler != null) {
            // The content is cast to the byte array that sendData raised.
            handler.handleMessage((byte[])content, eventCode, true);
        }
    }

    private void OnConnectedToMaster() {
        Action callback = onConnected;
        onConnected = null;
        if (callback != null) {
            callback();
        }
    }

    private void OnFailedToConnectToPhoton() {
        Debug.Log("Unable to connect to the multiplayer server");
    }

    private void OnPhotonRandomJoinFailed() {
        // No room exists for this level, so this client creates a visible one with the level
        // property, where another searcher's random join can land. A null name lets Photon choose
        // one.
        if (!PhotonNetwork.CreateRoom(null, getRoomOptions(matchLevel, true), null)) {
            finishMatchmaking(MatchmakingResult.FAILED);
        }
    }

    private void OnPhotonCreateRoomFailed() {
        finishMatchmaking(MatchmakingResult.FAILED);
    }

    private void OnPhotonJoinRoomFailed() {
        finishJoin(false);
    }

    private void OnJoinedRoom() {
        // For a room from invitePlayer, the invitation carries the room's name now that the room
        // exists. The id is cleared so the invite is not sent again.
        if (invitedPlayerId != null) {
            Singleton<PlayfabManager>.Instance.invitePlayerToMultiMatch(invitedPlayerId, matchLevel, PhotonNetwork.room.Name);
            invitedPlayerId = null;
        }
        // This settles acceptInvitation's callback. Matchmaking succeeds here only if someone is
        // already in the room; otherwise it waits for OnPhotonPlayerConnected.
        finishJoin(true);
        if (PhotonNetwork.otherPlayers.Length > 0) {
            finishMatchmaking(MatchmakingResult.SUCCESS);
        }
    }

    private void OnPhotonPlayerConnected(PhotonPlayer player) {
        finishMatchmaking(MatchmakingResult.SUCCESS);
    }

    private void OnPhotonPlayerDisconnected(PhotonPlayer player) {
        mNetworkConnectionHandler handler = mNetworkConnectionHandler.getCurrent();
        if (handler != null) {
            handler.onDisconnect("The other player left");
        }
    }

    private void OnDisconnectedFromPhoton() {
        // Both kinds of pending request fail; each call does nothing if no request of that kind is
        // pending.
        finishMatchmaking(MatchmakingResult.FAILED);
        finishJoin(false);
        mNetworkConnectionHandler handler = mNetworkConnectionHandler.getCurrent();
        if (handler != null) {
            handler.onDisconnect("Disconnected from the server");
        }
    }

    public class Coplayer {
        private string nickname;

        public Coplayer(string nickname) {
            this.nickname = nickname;
        }

        public string getNickname() {
            return nickname;
        }
    }
}
