/*
 * Singleton timer for the friendly cloning-machine animation. startAnim starts the sound, resets
 * the clock and computes spawnTime. FixedUpdate sets the Animator's "end" flag once spawnTime plus
 * the static offsetTime has passed. spawnConfirm copies the elapsed time into the GameController's
 * current record, and spawnAnimEnd asks GameController to spawn a unit.
 */
using UnityEngine;

public class FriendlyCloningMachineManager : MonoBehaviour
{
    public static FriendlyCloningMachineManager instance;
    public static float offsetTime = 0f;
    public float currentTime = 0;
    private bool waitingForSpawn;
    private float spawnTime;

    private void Awake()
    {
        instance = this;
    }
    public void startAnim(int cloneCount)
    {
        startSound();
        currentTime = 0;
        waitingForSpawn = true;
        // cloneCount is taken to be at least 1. Example: 1 clone gives 0.4 s; 3 clones give 0.4 +
        // 2/3 + 0.7, about 1.77 s.
        spawnTime = 0.4f + ((cloneCount-1) * 1f) / cloneCount;
        spawnTime += 0.35f * (cloneCount - 1);
    }
    private void FixedUpdate()
    {
        // The clock keeps running after the flag is set, so spawnConfirm records the time since
        // the last startAnim.
        currentTime += Time.fixedDeltaTime;
        if (waitingForSpawn && (currentTime > spawnTime + offsetTime))
        {
            waitingForSpawn = false;
            GetComponent<Animator>().SetBool("end", true);
        }
    }

    public void spawnConfirm()
    {
        if (GameController.instance != null)
            GameController.instance.currentRecord.offset = currentTime;
    }
    public void spawnAnimEnd()
    {
        if (GameController.instance != null)
            GameController.instance.spawnUnit();
    }

    public void startSound()
    {
        GetComponent<AudioSource>().enabled = true;
    }
}
