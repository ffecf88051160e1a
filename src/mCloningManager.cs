/*
 * Keeps recorded unit movements of host and co-player in static lists that outlive scene reloads,
 * and each physics step spawns a clone for every due recording and replays its records against
 * time since level load.
 */
using System.Collections.Generic;
using UnityEngine;

public class mCloningManager : MonoBehaviour {

    public static mCloningManager instance;

    private static List<mUnitMovementsRecord> hostRecordings = new List<mUnitMovementsRecord>();
    private static List<mUnitMovementsRecord> coplayerRecordings = new List<mUnitMovementsRecord>();

    [SerializeField]
    private List<GameObject> clonePrefabs;

    void Awake()
    {
        instance = this;
        // Each load marks every stored recording unspawned so it is replayed again in the new
        // round.
        foreach (mUnitMovementsRecord recording in hostRecordings)
        {
            recording.isSpawned = false;
        }
        foreach (mUnitMovementsRecord recording in coplayerRecordings)
        {
            recording.isSpawned = false;
        }
    }

    public void addRecording(mUnitMovementsRecord recording, bool fromHost)
    {
        // A recording added this round is marked spawned and ended, so replay skips it for the
        // rest of this round.
        recording.isSpawned = true;
        recording.ended = true;
        if (fromHost)
        {
            hostRecordings.Add(recording);
        }
        else
        {
            coplayerRecordings.Add(recording);
        }
    }

    public static void clearCloningState()
    {
        hostRecordings.Clear();
        coplayerRecordings.Clear();
    }

    void FixedUpdate()
    {
        replay(hostRecordings);
        replay(coplayerRecordings);
    }

    private void replay(List<mUnitMovementsRecord> recordings)
    {
        float time = Time.timeSinceLevelLoad;
        foreach (mUnitMovementsRecord recording in recordings)
        {
            if (!recording.isSpawned && recording.getSpawnTime() <= time)
            {
                // Clone prefabs are indexed by unit id, so clonePrefabs needs an entry at every
                // recorded id.
                GameObject clone = Instantiate(clonePrefabs[recording.getUnitId()], recording.getSpawnPosition(), Quaternion.identity);
                Singleton<mUserProgressManager>.Instance.setUnitLevel(clone, recording.getUnitId());
                recording.prepareRecording(clone.GetComponent<mCloneController>());
            }
            // Runs every due record in one step, so records at 3.00 and 3.01 both execute when
            // time reaches 3.02.
            while (recording.isSpawned && !recording.ended && recording.getCurrentRecord().getTime() <= time)
            {
                recording.executeRecord();
            }
        }
    }
}
