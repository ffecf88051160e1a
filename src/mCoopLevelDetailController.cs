/*
 * Drives the co-op mission detail screen, from showing a level's records through matchmaking to a
 * synced countdown. A random search or a friend invitation runs a coroutine that polls a result
 * set by a callback and steps setStage, which maps each stage to Animator values. Accepting an
 * invitation waits on a join callback instead. Once connected, this player's record is sent, and
 * network messages call back through the static instance to show the co-player's record, ready
 * flags and the countdown. reset runs on every show and on disconnect.
 */
using System.Collections;
using PlayFab.ClientModels;
using UnityEngine;
using UnityEngine.UI;

public class mCoopLevelDetailController : MonoBehaviour {

	public enum ConnectionStage{IDLE,CONNECTING,WAITING,CONNECTED,COUNTDOWN}

	/// <summary>
	/// Set by both show methods; network messages reach the screen only through it, so it must be
	/// shown before they arrive.
	/// </summary>
	public static mCoopLevelDetailController instance;
	/// <summary>
	/// Optional listeners raised when a random search or a friend invite begins; each is
	/// null-checked before use.
	/// </summary>
	public static System.Action<mCoopLevelSettings> onRandomCoopSearchStarted, onInviteCoopStarted;

	private mCoopLevelSettings level;

	[SerializeField]
	private Text missionName,missionDescription,uncollectedCoins,coPlayerName,clonesRecord;
	[SerializeField]
	private Image clonesRecordImage;
	[SerializeField]
	private GameObject notCompleted;

	[SerializeField]
	private GameObject star1,star2,star3;

	[SerializeField]
	private GameObject coStar1,coStar2,coStar3;
	[SerializeField]
	private Text coClonesRecord;
	[SerializeField]
	private Image coClonesRecordImage;
	[SerializeField]
	private GameObject coNotCompleted;

	/// <summary>
	/// Feeds the inviteRandom Animator flag at WAITING and is reported when the game starts.
	/// </summary>
	private bool invitedRandom;

	private ConnectionStage stage;

	/// <summary>
	/// Local copies of both ready states; the host needs both to be true before it sends the
	/// starting message.
	/// </summary>
	private bool playerReady, coplayerReady;

	public void showMission(mCoopLevelSettings level){
		instance = this;
		// Scaled time must run for the Animator and for the Invoke that starts the level.
		Time.timeScale = 1f;
		mLobbyNavigator.instance.setBackButtonLocked(true);
		reset();
		this.level = level;
		gameObject.SetActive(true);
		missionName.text = level.levelName;
		missionDescription.text = "COOPERATION MODE\n" + level.levelDescription;
		uncollectedCoins.text = ""+mCoopLevelsProgressManager.getUncollectedCoins(level.buildIndex);
		showStars(mCoopLevelsProgressManager.getStarsAchieved(level.buildIndex));
		showCloneRecord(mCoopLevelsProgressManager.getClonesRecord(level.buildIndex));
    }

    /// <summary>
    /// Shows the screen without changing level and shows no records.
    /// </summary>
    public void ShowTemporarySkirmishUI()
    {
        instance = this;
        Time.timeScale = 1f;
        mLobbyNavigator.instance.setBackButtonLocked(true);
        reset();
        gameObject.SetActive(true);
        missionName.text = "skirmish temporary UI";
        missionDescription.text = "SKIRMISH TEST\n";
    }

	private void showStars(int amount){
		// Only switches stars on, and hide switches them off again; 2 shows star1 and star2.
		if(amount > 2){
			star3.SetActive(true);
		}
		if(amount > 1){
			star2.SetActive(true);
		}
		if(amount > 0){
			star1.SetActive(true);
		}
	}

	private void showCloneRecord(int record){
		// 0 is the persisted default, so it stands for no completion yet.
		if(record == 0){
			notCompleted.SetActive(true);
			clonesRecord.enabled = false;
			clonesRecordImage.enabled = false;
		}else{
			notCompleted.SetActive(false);
			clonesRecord.enabled = true;
			clonesRecordImage.enabled = true;
			clonesRecord.text = ""+record;
		}
	}

	/// <summary>
	/// Called from the co-player's record message; reset also calls it with 0 to clear the display.
	/// </summary>
	public void showCoplayerCloneRecord(int record){
		if(record == 0){
			coNotCompleted.SetActive(true);
			coClonesRecord.enabled = false;
			coClonesRecordImage.enabled = false;
		}else{
			coNotCompleted.SetActive(false);
			coClonesRecord.enabled = true;
			coClonesRecordImage.enabled = true;
			coClonesRecord.text = ""+record;
		}
	}

	public void showCoplayerStars(int amount){
		if(amount > 2){
			coStar3.SetActive(true);
		}
		if(amount > 1){
			coStar2.SetActive(true);
		}
		if(amount > 0){
			coStar1.SetActive(true);
		}
	}

	public void setStage(ConnectionStage stage){
		// Repeats are ignored, so each change to CONNECTED sends the record data and starts the
		// name routine only once.
		if(stage == this.stage){
			return;
		}
		this.stage = stage;
		switch(stage){
		case ConnectionStage.IDLE:
			GetComponent<Animator>().SetInteger("stage",0);
			break;
		case ConnectionStage.CONNECTING:
			GetComponent<Animator>().SetInteger("stage",2);
			break;
		case ConnectionStage.WAITING:
			GetComponent<Animator>().SetBool("inviteRandom",invitedRandom);
			GetComponent<Animator>().SetInteger("stage",3);
			break;
		case ConnectionStage.CONNECTED:
			StartCoroutine(setCoplayerRoutine());
			GetComponent<Animator>().SetInteger("stage",4);
			// Sends this player's stars and clone record for the level; the co-player shows them
			// through the highscore message.
			mLobbyConnectionHandler.instance.sendRecordData(mCoopLevelsProgressManager.getStarsAchieved(level.buildIndex),mCoopLevelsProgressManager.getClonesRecord(level.buildIndex));
			Singleton<mSfxManager>.Instance.playClip(mSfxClip.CONNECTED);
			break;
		case ConnectionStage.COUNTDOWN:
			GetComponent<Animator>().SetInteger("stage",5);
			break;
		}
	}

	private IEnumerator setCoplayerRoutine(){
		// Polls every 0.15 s of real time until the co-player object exists.
		yield return null;
		while(ConnectionController.getInstance().getCoplayer()==null){
			yield return new WaitForSecondsRealtime(0.15f);
		}
		coPlayerName.text = ConnectionController.getInstance().getCoplayer().getNickname();
	}

	public void otherPlayerDisconnected(){
		reset();
		Singleton<mSfxManager>.Instance.playClip(mSfxClip.DISCONNECTED);
	}

	/// <summary>
	/// StopAllCoroutines ends any matchmaking or name-polling routine and CancelInvoke drops the
	/// countdown's level start before the stage goes back to IDLE.
	/// </summary>
	private void reset(){
		StopAllCoroutines();
		CancelInvoke();
		resetCoPlayerRecord();
		coPlayerName.text = "PLAYER";
		playerReady = false;
		coplayerReady = false;
		GetComponent<Animator>().SetBool("ready",false);
		GetComponent<Animator>().SetBool("coready",false);
		setStage(ConnectionStage.IDLE);
	}

	/// <summary>
	/// Starts the search, then notifies GlobalCallbacksManager and any listener with the current
	/// level.
	/// </summary>
	public void playWithRandomPlayer(){
		StartCoroutine(randomMatchMakingRoutine());
		Singleton<GlobalCallbacksManager>.Instance.randomCoopSearchStarted(level);
		if(onRandomCoopSearchStarted != null)
			onRandomCoopSearchStarted(level);
	}

	private IEnumerator randomMatchMakingRoutine(){
		invitedRandom = true;
		ConnectionController.MatchmakingResult result = ConnectionController.MatchmakingResult.WAITING;
		setStage(ConnectionStage.CONNECTING);
		// The lambda writes the captured local, which the loop checks each frame.
		ConnectionController.getInstance().findRandomCoopMatch(level.buildIndex,(res)=>{result = res;});
		yield return new WaitForSecondsRealtime(0.5f);
		setStage(ConnectionStage.WAITING);
		while(result == ConnectionController.MatchmakingResult.WAITING){
			yield return null;
		}
		if(result == ConnectionController.MatchmakingResult.SUCCESS){
			setStage(ConnectionStage.CONNECTED);
		}else{
			setStage(ConnectionStage.IDLE);
		}
	}

	/// <summary>
	/// Join callback for an accepted invitation: there is no polling, and the result goes straight
	/// to CONNECTED or IDLE.
	/// </summary>
	private void joinInvitedRoom(bool success){
		if(success){
			setStage(ConnectionStage.CONNECTED);
		}else{
			setStage(ConnectionStage.IDLE);
		}
	}

	public void playWithInvitedPlayer(){
		// Subscribes before opening the selection; inviteFriend unsubscribes itself, so one
		// selection causes at most one invite.
		FriendsSelectionController.selectionCallback += inviteFriend;
		mSceneNavigator.Instance.showFriendSelection();
	}

	private void inviteFriend(FriendInfo friend){
		FriendsSelectionController.selectionCallback -= inviteFriend;
		mLobbyNavigator.instance.setBackButtonLocked(true);
		// A null friend means nothing was picked; by this point the handler is already removed and
		// the back button relocked.
		if(friend == null){
			return;
		}
		StartCoroutine(inviteFriendRoutine(friend));
		Singleton<GlobalCallbacksManager>.Instance.inviteCoopStarted(level);
		if(onInviteCoopStarted != null)
			onInviteCoopStarted(level);
	}

	private IEnumerator inviteFriendRoutine(FriendInfo friend){
		invitedRandom = false;
		// Shows the friend's name at once; setCoplayerRoutine later replaces it with the connected
		// nickname.
		coPlayerName.text = friend.TitleDisplayName;
		ConnectionController.MatchmakingResult result = ConnectionController.MatchmakingResult.WAITING;
		// Unlike the random search, the request goes out before CONNECTING, the wait lasts a full
		// second, and the result is then polled every 0.1 s.
		ConnectionController.getInstance().invitePlayer(level.buildIndex,friend.FriendPlayFabId,(res)=>{result = res;});
		setStage(ConnectionStage.CONNECTING);
		yield return new WaitForSecondsRealtime(1f);
		setStage(ConnectionStage.WAITING);
		while(result == ConnectionController.MatchmakingResult.WAITING){
			yield return new WaitForSecondsRealtime(0.1f);
		}
		if(result == ConnectionController.MatchmakingResult.SUCCESS){
			setStage(ConnectionStage.CONNECTED);
		}else{
			setStage(ConnectionStage.IDLE);
		}
	}

	public void acceptedIvitation(Invitation invitation){
		invitedRandom = false;
		setStage(ConnectionStage.CONNECTING);
		ConnectionController.getInstance().acceptInvitation(invitation,joinInvitedRoom);
	}

	public void startCountdown(){
		setStage(ConnectionStage.COUNTDOWN);
		GetComponent<Animator>().SetBool("ready",true);
		GetComponent<Animator>().SetBool("coready",true);
		// Scaled-time Invoke, kept running by the timeScale reset in showMission.
		Invoke("startLevel",5f);
		Singleton<mSfxManager>.Instance.playClip(mSfxClip.COUNTDOWN,1f);
	}

	private void startLevel(){
		mLobbyNavigator.instance.StartMission(level.buildIndex);
		Singleton<GlobalCallbacksManager>.Instance.coopGameStarted(level.buildIndex,invitedRandom);
	}

	public void readyChanged(bool host,bool ready){
		// Ready changes are ignored once the countdown has begun.
		if(stage == ConnectionStage.COUNTDOWN){
			return;
		}
		if(host == ConnectionController.getInstance().isHost()){
			playerReady = ready;
			GetComponent<Animator>().SetBool("ready",ready);
		}else{
			coplayerReady = ready;
			GetComponent<Animator>().SetBool("coready",ready);
			// The sound plays only when the co-player becomes ready while this player is not.
			if(ready && !playerReady){
				Singleton<mSfxManager>.Instance.playClip(mSfxClip.READY,1f);
			}
		}
		// Only the host sends the starting message, and only with both flags true.
		if(ConnectionController.getInstance().isHost()&&playerReady&&coplayerReady){
			mLobbyConnectionHandler.instance.sendStartingMessage();
		}
	}

	public void setReadyPressed(){
		// Sends the toggled state rather than setting it; playerReady itself changes only in
		// readyChanged.
		mLobbyConnectionHandler.instance.sendReadyMessage(ConnectionController.getInstance().isHost(),!playerReady);
	}

	public void goBack(){
		// Back is ignored while connecting or counting down. While waiting or connected it leaves
		// the room and cancels matchmaking, and when idle it closes the screen.
		if(stage == ConnectionStage.CONNECTING||stage == ConnectionStage.COUNTDOWN){
			return;
		}else if(stage == ConnectionStage.WAITING ||stage == ConnectionStage.CONNECTED){
			invitedRandom = false;
			setStage(ConnectionStage.IDLE);
			ConnectionController.getInstance().LeaveRoomAndCancelMatchmaking();
		}else{
			hide();
		}
	}

	private void resetCoPlayerRecord(){
		showCoplayerCloneRecord(0);
		coStar1.SetActive(false);
		coStar2.SetActive(false);
		coStar3.SetActive(false);
	}

	private void resetPlayerRecord(){
		star1.SetActive(false);
		star2.SetActive(false);
		star3.SetActive(false);
	}

	/// <summary>
	/// Clears both records, because the show methods only switch stars on, and unlocks the back
	/// button.
	/// </summary>
	public void hide(){
		resetPlayerRecord();
		resetCoPlayerRecord();
		mLobbyNavigator.instance.setBackButtonLocked(false);
		gameObject.SetActive(false);
	}
}
