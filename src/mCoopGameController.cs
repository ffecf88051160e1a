/*
 * Co-op round controller: each round both players pick units, the host triggers cloning, each
 * player's run is recorded and shared when their recorder stops, and once both have finished the
 * scene reloads for the next round. Static fields carry the mission-wide clone count and preview
 * flag across these reloads, and scene manager events drive the next round and mission exit.
 */
using UnityEngine;

public class mCoopGameController : mGameController {

    public static System.Action<int> onCoopGameStarted;
    public static System.Action<int, int> onCoopGameCompleted;
    public static bool showPreview = true;

    private static int clonesUsed;

    [SerializeField]
    private mMissionCompletedDialogController missionCompletedDialog;

    private mUnitRecorder playerRecorder;
    private bool playerDied, coplayerDied;
    private bool cloningStarted;

    public static mCoopGameController getInstance() {
        return (mCoopGameController)instance;
    }

    protected override void Awake() {
        base.Awake();
        // The scene manager events are static, so OnDestroy must unsubscribe or a destroyed
        // controller from an earlier load would still be called.
        mSceneManager.onStartNextCoopRound += loadNextRound;
        mSceneManager.onExitCoopMission += leaveMission;
    }

    void OnDestroy() {
        mSceneManager.onStartNextCoopRound -= loadNextRound;
        mSceneManager.onExitCoopMission -= leaveMission;
    }

    void Start() {
        // Only the first load of a mission resets the clone count and reports the start; round
        // reloads find showPreview already false.
        if (showPreview) {
            showPreview = false;
            clonesUsed = 0;
            if (onCoopGameStarted != null) {
                onCoopGameStarted(mSceneManager.getCurrentBuildIndex());
            }
        }
    }

    public override void unitSelected(bool mine, int unitId) {
        base.unitSelected(mine, unitId);
        // Only the host, once both players have chosen, sends the cloning start message, and only
        // once per round.
        if (!cloningStarted && playerUnitId >= 0 && coplayerUnitId >= 0 && ConnectionController.getInstance().isHost()) {
            cloningStarted = true;
            GameConnection.sendRunnableMessage(new mRunnableMessageCoopCloningStart(), true);
        }
    }

    public void startCloning() {
        cloningStarted = true;
        if (ConnectionController.getInstance().isHost()) {
            mSpawnMachineManager.instance.startCloning(playerUnitId, coplayerUnitId, clonesUsed);
        } else {
            mSpawnMachineManager.instance.startCloning(clonesUsed);
        }
        // Each round adds one clone per player; after three rounds clonesUsed is 6.
        clonesUsed += 2;
    }

    protected override void unitSpawned(GameObject unit, bool mine) {
        if (mine) {
            playerRecorder = unit.GetComponentInChildren<mUnitRecorder>();
        }
    }

    void FixedUpdate() {
        // A disabled recorder marks the end of the local player's run; clearing playerRecorder
        // keeps this from running twice.
        if (playerRecorder != null && !playerRecorder.enabled) {
            mUnitMovementsRecord recording = playerRecorder.getRecording();
            playerRecorder = null;
            bool host = ConnectionController.getInstance().isHost();
            mCloningManager.instance.addRecording(recording, host);
            GameConnection.sendRunnableMessageToCoplayer(new mRunnableMessageUnitRecording(recording, host), true);
            playerDied = true;
            checkRoundEnd();
        }
    }

    public void coplayerDiedAndSynced() {
        coplayerDied = true;
        checkRoundEnd();
    }

    private void checkRoundEnd() {
        // The next round starts only after both the local and the co-player run are done, in
        // either order.
        if (playerDied && coplayerDied) {
            mSceneManager.playNextCoopRound();
        }
    }

    private void loadNextRound() {
        Singleton<mSceneTransitionManager>.Instance.goToScene(mSceneManager.getCurrentBuildIndex());
    }

    private void leaveMission() {
        ConnectionController.getInstance().LeaveRoomAndCancelMatchmaking();
    }

    public void levelCompleted() {
        missionCompletedDialog.setup(Time.timeSinceLevelLoad, clonesUsed);
        if (onCoopGameCompleted != null) {
            onCoopGameCompleted(mSceneManager.getCurrentBuildIndex(), clonesUsed);
        }
    }

    public void restart() {
        GameConnection.sendRunnableMessageToCoplayer(new mCoopGameRestartedRunnableMessage(), true);
        restartMission();
    }

    public void otherPlayerRestarted() {
        restartMission();
    }

    private void restartMission() {
        Singleton<mSceneTransitionManager>.Instance.goToScene(mSceneManager.getCurrentBuildIndex(), mSceneManager.restartCoopMission);
    }
}
