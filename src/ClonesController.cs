/*
 * Replays recorded unit runs as clones. Spawn copies the recorded list from GameController,
 * instantiates one ally per record off-screen, rewinds each record and starts playback.
 * FixedUpdate then advances a shared clock and applies every move whose time plus the record's
 * offset has passed. It also tracks the largest x any clone has reached in biggestX.
 */
using UnityEngine;
using System.Collections.Generic;

public class ClonesController : MonoBehaviour {
	/// <summary>
	/// This list runs parallel to cloneRecords: clones[i] plays cloneRecords[i], so both lists must
	/// be added to and removed from together.
	/// </summary>
	public List<GameObject> clones=new List<GameObject>();
	List<GameObject> clonesToKill=new List<GameObject>();
	List<MovmentRecord> recordsToKill = new List<MovmentRecord> ();
	public static ClonesController instance;
	float time;
	List<MovmentRecord> cloneRecords;
	bool run;
	public float biggestX;

	void Awake (){
		instance = this;
	}

	public void Spawn (){
		cloneRecords = new List<MovmentRecord> ();
		if (GameController.instance != null) {
			foreach (MovmentRecord mr in GameController.movementRecords) {
				cloneRecords.Add (mr);
			}
		}
		foreach (MovmentRecord mr in cloneRecords) {
			GameObject clone = GameObject.Instantiate (GameController.instance.clonePrefabs [mr.unitType].GetComponent<UnitPackController>().allyPrefab);
			Singleton<mUserProgressManager>.Instance.setUnitLevel (clone, GameController.instance.clonePrefabs [mr.unitType].GetComponent<UnitPackController>().unitId);
			clone.transform.position=new Vector3(-999f,999f,0);
			clones.Add (clone);
			// The records are the same objects GameController holds, so rewinding the cursor here
			// also rewinds them there.
			mr.currentMove = 0;
		}
		if (DefenderMachineHitboxController.instance != null) {
			DefenderMachineHitboxController.instance.Starting ();
		}
		run = true;
	}


	void FixedUpdate (){
		if (run) {
			time += Time.fixedDeltaTime;
			int i = 0;
			foreach (MovmentRecord movement in this.cloneRecords) {
				if (clones [i] != null) { //just in case
					// Several moves can fire in one step. For example, with offset 2, a move at
					// time 0.5 plays once the clock reaches 2.5.
					while (movement.moves [movement.currentMove].time+movement.offset <= time) {
						if (movement.moves [movement.currentMove].type == 0) {//position
							clones [i].transform.position = movement.moves [movement.currentMove].position;
							if ( clones [i].transform.position.x  > biggestX ) {
								biggestX = clones [i].transform.position.x;
							}
						} else {
							clones [i].GetComponent<CloneUnitPackController> ().doAction (movement.moves [movement.currentMove]);
						}
						movement.currentMove++;
						if (movement.moves.Count == movement.currentMove) {
							clonesToKill.Add (clones [i]);
							recordsToKill.Add (movement);
							break;
						}
					}
				}
				i++;
			}
			// Finished clones are queued during the loop and removed only here, since removing
			// inside the foreach would break the iteration.
			killClones ();
		}
	}

	void killClones (){
		foreach (GameObject toKill in clonesToKill) {
			clones.Remove (toKill);
		}
		foreach (MovmentRecord toKill in recordsToKill) {
			cloneRecords.Remove (toKill);
		}
		clonesToKill = new List<GameObject> ();
		recordsToKill = new List<MovmentRecord> ();
	}

}
