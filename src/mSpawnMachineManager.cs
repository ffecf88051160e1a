/*
 * Runs the cloning machine animation. startCloning sets the "start" trigger and later the "end"
 * bool, after a delay that grows with the clone count. The two-id overload also sends spawn
 * messages: the host's unit 0.1 seconds after the end and the co-player's unit 0.9 seconds after
 * it.
 */
using UnityEngine;

public class mSpawnMachineManager : MonoBehaviour {

	public static mSpawnMachineManager instance;

	private int unitId, unitId2;
	[SerializeField]
	private GameObject spawnPlace;

	void Awake(){
		instance = this;
	}

	public void startCloning(int unitId, int unitId2, int clones){
		this.unitId = unitId;
		this.unitId2 = unitId2;
		GetComponent<Animator>().SetTrigger("start");
		Invoke("stopCloning", getCloningTime(clones));
		Invoke("spawnPlayerClone", getCloningTime(clones) + 0.1f);
		Invoke("spawnCoplayerClone", getCloningTime(clones) + 0.9f);
	}

	public void startCloning(int clones){
		GetComponent<Animator>().SetTrigger("start");
		Invoke("stopCloning", getCloningTime(clones));
	}

	private void spawnPlayerClone(){
		mGameController.instance.GameConnection.sendRunnableMessage(new mRunnableMessageUnitSpawn(unitId, true), true);
	}

	private void spawnCoplayerClone(){
		mGameController.instance.GameConnection.sendRunnableMessage(new mRunnableMessageUnitSpawn(unitId2, false), true);
	}

	private void stopCloning(){
		GetComponent<Animator>().SetBool("end", true);
	}

	/// <summary>
	/// The delay is 1 plus clones to the power 0.7: 0 clones gives 1 second, and 10 clones gives
	/// about 6 seconds.
	/// </summary>
	private float getCloningTime(int clones){
		const float min = 1f;
		float minFromClones = Mathf.Pow(clones, 0.7f);
		return min + minFromClones;
	}

	public Transform getSpawnPlace(){
		return spawnPlace.transform;
	}

	//animation event
	public void spawnAnimEnd(){
		
	}

}
