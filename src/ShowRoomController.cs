/*
 * Runs the showroom scene: it spawns the selected unit, points the camera at it and drives a
 * camera shake. Start builds the unit from soldierId and turns off its position tracking, so the
 * showroom records nothing. cameraShake sets the strength and duration. FixedUpdate then swings
 * CameraFollow.shake back and forth, and after the duration ends it eases the shake back to zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowRoomController : MonoBehaviour {

	public GameObject[] unitPrefabs;

	public static int soldierId=10;

	public GameObject soldier;
	public GameObject soldierUI;

	public static ShowRoomController instance;
	bool shaking;
	bool postShaking;
	float shakeStrength;
	float shakeTime;
	bool shakingUp;

	CameraFollow cameraCntrl;

	// Awake is called when the script instance is being loaded.
	void Awake()
	{
		cameraCntrl = GetComponent< CameraFollow > ();
		instance = this;
	}

	void Start () {
		// soldierId counts from 1, so the default of 10 picks unitPrefabs[9].
		soldier = Instantiate (unitPrefabs [soldierId-1]);
		soldier.transform.position = new Vector3 (0, -5, 0);
		soldier.GetComponent<UnitPackController> ().unitObject.GetComponent<UnitPositionTracker> ().track = false;
		GetComponent<CameraFollow> ().followEntity = soldier.GetComponent<UnitPackController> ().unitObject;
		GetComponent<CameraFollow> ().setSize (soldier.GetComponent<UnitPackController> ().OptimalCameraSize);
		soldierUI = soldier.transform.GetChild (1).gameObject;
		soldierUI.GetComponent<Canvas> ().worldCamera = GetComponent<Camera> ();

		// From here on, soldier refers to the unit object inside the pack, not the pack root.
		soldier = soldier.GetComponent<UnitPackController> ().unitObject;
		TipsManager.instance.ShowRoomStarted (soldierId);
		setSounds ();
	}
	void setSounds(){
		if (Singleton<mAudioManager> .Instance.isSfxEnabled ()) {
			AudioListener.volume = 1;
		} else {
			AudioListener.volume = 0;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown (KeyCode.Escape)) {
			Back ();
		}
	}

	public void Back(){
		Singleton<mSceneTransitionManager>.Instance.goToScene (2, null);

	}
		
	public void cameraShake (float str, Vector3 where){
		cameraShake (str,where,0.3f);
	}
	public void cameraShake (float str, Vector3 where, float time){
		shaking = true;
		shakeTime = time;
		shakeStrength = str;
		float k = Mathf.Abs (where.x - gameObject.transform.position.x);
		if (k > 10) {
			// Shakes more than 10 units away weaken with distance: at 20 units the strength is
			// halved.
			shakeStrength *= (10 / k);
		}
	}

	void FixedUpdate (){
		if (shaking) {
			shakeTime -= Time.fixedDeltaTime;
			// With strength 1, shake moves in steps of 0.18 until it passes 0.1 or -0.1. Each
			// change of direction spends one step with no movement, and since shakingUp starts
			// false, the first swing goes down.
			if (shakingUp && cameraCntrl.shake < 0.1f*shakeStrength) {
				cameraCntrl.shake += 0.18f*shakeStrength;
			} else {
				if (shakingUp) {
					shakingUp = false;
				} else if (cameraCntrl.shake > 0.1f * -shakeStrength) {
					cameraCntrl.shake -= 0.18f*shakeStrength;
				} else {
					shakingUp = true;
				}
			}
			if (shaking && shakeTime < 0) {
				shaking = false;
				postShaking = true;
			}
		} else if (postShaking) {
			// After the duration ends, shake drifts 0.05 per step toward zero and snaps to zero
			// once it is within 0.05.
			if (Mathf.Abs (cameraCntrl.shake) < 0.05f) {
				cameraCntrl.shake = 0;
				postShaking = false;
			} else {
				if (cameraCntrl.shake < 0) {
					cameraCntrl.shake += 0.05f;
				} else {
					cameraCntrl.shake -= 0.05f;
				}
			}
		}
	}
}
