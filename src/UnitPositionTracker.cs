/*
 * Records a unit's run into GameController's current record. Each physics step appends its
 * position with an accumulated clock. The add methods append actions, positions, rotations or
 * floats stamped with that same clock, and clearing track stops all recording.
 */
using UnityEngine;

public class UnitPositionTracker : MonoBehaviour {

	float time;
	public bool track=true;

	void FixedUpdate () {
		if (track) {
			time += Time.deltaTime;
			GameController.instance.currentRecord.addMove (new Move(0,time,transform.position));
		}
	}

	public void addAction (int type){
		if (track) {
			GameController.instance.currentRecord.addMove (new Move(type,time,transform.position));
		}
	}
	public void addPosition (int type, Vector3 pos){
		if (track) {
			GameController.instance.currentRecord.addMove (new Move(type,time,pos));
		}
	}
	public void addRotation (Vector3 rot){
		if (track) {
			// The rotation is carried in the position field under the setRotation type.
			GameController.instance.currentRecord.addMove (new Move(unitActions.setRotation, time,rot));
		}
	}
	public void addFloat(int type, float flt){
		if (track) {
			GameController.instance.currentRecord.addMove (new Move(type, time,transform.position,flt));
		}
	}

	public static class TrackedFloat {
		public const int AimAngle = unitActions.setAimingAngle;
	}
}
