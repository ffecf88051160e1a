/*
 * Runs a single-player level from the camera object. movementRecords is static, so it survives
 * scene reloads. A death appends the run and reloads the same level, and OnDestroy keeps the list
 * only after a death, while Awake clears it when a different level loads. levelCompleted counts
 * every record as a clone, reports to progress, records and callbacks, and clears the list. Camera
 * shake is stepped in FixedUpdate and written to CameraFollow.shake.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The single-player mission, on the camera. Each run records the player's unit into
/// currentRecord; a death keeps the record in movementRecords and reloads the level, where the
/// records come back as clones.
/// </summary>
public class GameController : MonoBehaviour
{
    public static GameController instance;
    public static List<MovmentRecord> movementRecords = new List<MovmentRecord>();
    /// <summary>
    /// -1 matches no build index, so the first Awake clears the list and claims the level.
    /// </summary>
    private static int recordsLevel = -1;
    public static System.Action<int, int> onSingleplayerGameCompleted;

    public List<GameObject> clonePrefabs;
    public GameObject player;
    public GameObject UnitUI;
    public MovmentRecord currentRecord;
    public bool playerDead;

    private CameraFollow cameraCntrl;
    private bool shaking;
    private bool postShaking;
    private float shakeStrength;
    private float shakeTime;
    private bool shakingUp;

    private void Awake()
    {
        instance = this;
        cameraCntrl = GetComponent<CameraFollow>();
        if (recordsLevel != mSceneManager.getCurrentBuildIndex())
        {
            movementRecords.Clear();
            recordsLevel = mSceneManager.getCurrentBuildIndex();
        }
    }

    private void OnDestroy()
    {
        // A reload after a death keeps the records; leaving any other way discards them.
        if (!playerDead)
            movementRecords.Clear();
    }

    private void Start()
    {
        // Only an attempt with no stored records counts as a game start.
        if (movementRecords.Count == 0 && Singleton<GlobalCallbacksManager>.Instance.onSingleplayerGameStarted != null)
            Singleton<GlobalCallbacksManager>.Instance.onSingleplayerGameStarted(recordsLevel);
    }

    /// <summary>
    /// The clone button: the unit chosen in the units panel is cloned together with the recorded
    /// ones.
    /// </summary>
    public void cloneUnit()
    {
        currentRecord = new MovmentRecord(UnitsPanelController.instance.currentUnitSelected);
        UnitsPanelController.instance.selectedAnim();
        ClonesController.instance.Spawn();
        // The count includes the new unit, so with two stored records the animation is given 3.
        FriendlyCloningMachineManager.instance.startAnim(movementRecords.Count + 1);
    }

    public void spawnUnit()
    {
        // The record's unit type indexes clonePrefabs, and the pack spawns at the friendly cloning
        // machine.
        GameObject pack = Instantiate(clonePrefabs[currentRecord.unitType], FriendlyCloningMachineManager.instance.transform.position, Quaternion.identity);
        player = pack.GetComponent<UnitPackController>().unitObject;
        Singleton<mUserProgressManager>.Instance.setUnitLevel(pack, pack.GetComponent<UnitPackController>().unitId);
        // Child 1 of the pack is used as the unit's UI canvas, which renders with this camera.
        UnitUI = pack.transform.GetChild(1).gameObject;
        UnitUI.GetComponent<Canvas>().worldCamera = GetComponent<Camera>();
        cameraCntrl.followEntity = player;
        cameraCntrl.setSize(pack.GetComponent<UnitPackController>().OptimalCameraSize);
    }

    public void playerDeath()
    {
        playerDead = true;
        movementRecords.Add(currentRecord);
        // The same index is reloaded, so Awake keeps the records.
        mSceneManager.changeScene(recordsLevel);
    }

    /// <summary>
    /// Every unit sent out counts as a clone, the current one included.
    /// </summary>
    public void levelCompleted()
    {
        movementRecords.Add(currentRecord);
        List<int> clonesUsed = new List<int>();
        foreach (MovmentRecord record in movementRecords)
        {
            // Each record becomes its unit's id; two deaths plus the winning run give three
            // entries.
            clonesUsed.Add(clonePrefabs[record.unitType].GetComponent<UnitPackController>().unitId);
        }
        movementRecords.Clear();
        // Seconds since the level loaded; it is truncated to whole seconds for the time record.
        float time = Time.timeSinceLevelLoad;

        LevelsProgressManager.trackLevelCompleted(recordsLevel, clonesUsed.Count);
        RecordsManager.checkCLonesRecord(clonesUsed.Count);
        RecordsManager.checkTimeRecord((int) time);
        if (onSingleplayerGameCompleted != null)
            onSingleplayerGameCompleted(recordsLevel, clonesUsed.Count);
        if (Singleton<GlobalCallbacksManager>.Instance.onSingleplayerGameCompleted != null)
            Singleton<GlobalCallbacksManager>.Instance.onSingleplayerGameCompleted(recordsLevel, clonesUsed, time);
    }

    public void cameraShake(float str, Vector3 where)
    {
        cameraShake(str, where, 0.3f);
    }

    public void cameraShake(float str, Vector3 where, float time)
    {
        shaking = true;
        shakeTime = time;
        shakeStrength = str;
        // A shake more than 10 units away in x is scaled by 10 / distance, so at 20 units a
        // strength of 1 becomes 0.5.
        float k = Mathf.Abs(where.x - gameObject.transform.position.x);
        if (k > 10)
        {
            shakeStrength *= (10 / k);
        }
    }

    private void FixedUpdate()
    {
        if (shaking)
        {
            shakeTime -= Time.fixedDeltaTime;
            // Each step moves the offset by 0.18 × strength and turns once it is past ±0.1 ×
            // strength. With strength 1 from 0 the offset goes -0.18, -0.18, 0, 0.18, 0.18, 0,
            // -0.18, and the turning steps hold it still.
            if (shakingUp && cameraCntrl.shake < 0.1f * shakeStrength)
            {
                cameraCntrl.shake += 0.18f * shakeStrength;
            }
            else if (shakingUp)
            {
                shakingUp = false;
            }
            else if (cameraCntrl.shake > 0.1f * -shakeStrength)
            {
                cameraCntrl.shake -= 0.18f * shakeStrength;
            }
            else
            {
                shakingUp = true;
            }
            // When the time runs out, postShaking eases the offset back to zero.
            if (shakeTime < 0)
            {
                shaking = false;
                postShaking = true;
            }
        }
        else if (postShaking)
        {
            // The offset moves toward zero in steps of 0.05 and snaps to 0 when it is within 0.05,
            // so 0.18 goes to 0.13, 0.08, 0.03 and then 0.
            if (Mathf.Abs(cameraCntrl.shake) < 0.05f)
            {
                cameraCntrl.shake = 0;
                postShaking = false;
            }
            else if (cameraCntrl.shake < 0)
            {
                cameraCntrl.shake += 0.05f;
            }
            else
            {
                cameraCntrl.shake -= 0.05f;
            }
        }
    }
}
