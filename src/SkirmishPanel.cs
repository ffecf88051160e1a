/*
 * Runs the skirmish lobby screen. It starts random co-op matchmaking for one fixed mission and
 * drives an Animator through connection stages. Once connected, it waits for the other player's
 * nickname and then counts down five seconds before the master client starts the mission. A
 * coroutine polls a result that a matchmaking callback sets, and SetStage maps each stage to
 * Animator parameters while ignoring repeats. readyChanged updates the ready flags until the
 * countdown begins.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class SkirmishPanel : MonoBehaviour
{
    public enum ConnectionStage { IDLE, CONNECTING, WAITING, CONNECTED, COUNTDOWN }

    /// <summary>
    /// Used both for matchmaking and for starting the mission, so the two always agree.
    /// </summary>
    private const int SKIRMISH_MISSION_INDEX = 37;

    [SerializeField]
    private Animator animator;
    [SerializeField]
    private Text otherPlayerName;

    private ConnectionStage stage;

    public void Show(bool b = true)
    {
        gameObject.SetActive(b);
    }

    /// <summary>
    /// Editor callback that fills the animator from the same object when the component is added or
    /// reset.
    /// </summary>
    void Reset()
    {
        animator = GetComponent<Animator>();
    }

    public void ShowSkirmish()
    {
        // A paused timeScale would stall the Animator and the scaled-time Invoke that starts the
        // level.
        Time.timeScale = 1f;
        mLobbyNavigator.instance.setBackButtonLocked(true);
		animator.SetBool("ready",false);
		animator.SetBool("coready",false);
        Show();
        PlayWithRandomPlayer();   
    }

    public void PlayWithRandomPlayer()
    {
        StartCoroutine(RandomMatchMakingRoutine());
    }

    private IEnumerator RandomMatchMakingRoutine()
    {
        Debug.LogError("Starting random routine");
        ConnectionController.MatchmakingResult  result = ConnectionController.MatchmakingResult.WAITING;
        SetStage(ConnectionStage.CONNECTING);
		// The callback may run later; it writes the captured local, which the loop below polls.
		ConnectionController.getInstance().findRandomCoopMatch(SKIRMISH_MISSION_INDEX,(res)=>{result = res;});
		// Holds the connecting stage for at least half a second of real time.
		yield return new WaitForSecondsRealtime(0.5f);
		SetStage(ConnectionStage.WAITING);
		// Checked once per frame; any outcome other than SUCCESS returns to IDLE.
		while(result == ConnectionController.MatchmakingResult.WAITING){
			yield return null;
		}
		if(result == ConnectionController.MatchmakingResult.SUCCESS){
			SetStage(ConnectionStage.CONNECTED);
		}else{
			SetStage(ConnectionStage.IDLE);
		}
    }

    public void SetStage(ConnectionStage s)
    {
        // A repeated stage does nothing, so CONNECTED cannot start a second name routine.
        if(s == stage)
        {
            return;
        }
        stage = s;
        switch(s)
        {
            case ConnectionStage.IDLE:
				animator.SetInteger("stage",0);
                break;
            case ConnectionStage.CONNECTING:
				animator.SetInteger("stage",2);
                break;
            case ConnectionStage.WAITING:
                // Always true here, since this screen only uses random matchmaking.
                animator.SetBool("inviteRandom", true);
				animator.SetInteger("stage",3);
                break;
            case ConnectionStage.CONNECTED:
				StartCoroutine(SetOtherPlayerRoutine());
				animator.SetInteger("stage",4);
				Singleton<mSfxManager>.Instance.playClip(mSfxClip.CONNECTED);
                break;
            case ConnectionStage.COUNTDOWN:
				animator.SetInteger("stage",5);
                break;
        }
    }

    private IEnumerator SetOtherPlayerRoutine()
    {
        // Waits one frame, then polls every 0.15 s of real time until the co-player exists; the
        // countdown starts only after the name is shown.
        yield return null;
        while (ConnectionController.getInstance().getCoplayer() == null)
        {
            yield return new WaitForSecondsRealtime(0.15f);
        }
        otherPlayerName.text = ConnectionController.getInstance().getCoplayer().getNickname();
		Debug.LogError("other player's name: "+((ConnectionController.getInstance().getCoplayer().getNickname())));
		startCountdown();
    }

    public void startCountdown()
    {
        Debug.LogError("Starting countdown");
        SetStage(ConnectionStage.COUNTDOWN);
	    animator.SetBool("ready",true);
        animator.SetBool("coready", true);
		// Invoke uses scaled time, which is why ShowSkirmish resets timeScale.
		Invoke("StartLevel",5f);
		Singleton<mSfxManager>.Instance.playClip(mSfxClip.COUNTDOWN);
    }

    private void StartLevel()
    {
        // Every client counts down, but only the master client calls StartMission.
        if (PhotonNetwork.isMasterClient)
        {
            mLobbyNavigator.instance.StartMission(SKIRMISH_MISSION_INDEX);
        }
    }

	public void readyChanged(bool host,bool ready){
        Debug.LogError("ReadyChanged: host: " + host + " ready: " + ready);
		if(stage == ConnectionStage.COUNTDOWN){
			return;
		}
		// The message is about this player when its host flag matches this client's role, and
		// about the co-player otherwise.
		if(host == ConnectionController.getInstance().isHost()){
			animator.SetBool("ready",ready);
		}else{
            animator.SetBool("coready", ready);
        }
		// The host sends the starting message on every ready change, whatever either flag holds.
		if(ConnectionController.getInstance().isHost()){
            Debug.LogError("Sending starting message");
			mLobbyConnectionHandler.instance.sendStartingMessage();
		}
	}
}
