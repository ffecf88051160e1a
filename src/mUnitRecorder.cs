/*
 * Records a unit's course through the level, all stamped with time since level load: the unit id
 * and start position in Awake, the position on every physics step, and animation events when other
 * components report them. Awake needs an mPlayerCharacter on the same object. On death it records
 * the dead flag and disables itself, which stops FixedUpdate and with it the position samples.
 */
using UnityEngine;

public class mUnitRecorder : MonoBehaviour, Dieable {

    private mUnitMovementsRecord recording;

    void Awake()
    {
        recording = new mUnitMovementsRecord(GetComponent<mPlayerCharacter>().getUnitId(), Time.timeSinceLevelLoad, transform.position);
    }

    void FixedUpdate()
    {
        recording.addRecord(new mUnitPositionRecord(Time.timeSinceLevelLoad, transform.position.x, transform.position.y));
    }

    public void recordBoolAnimation(short animation, bool on)
    {
        recording.addRecord(new mUnitBoolAnimationRecord(Time.timeSinceLevelLoad, animation, on));
    }

    public void recordFloatAnimation(short animation, float value)
    {
        recording.addRecord(new mUnitFloatAnimationRecord(Time.timeSinceLevelLoad, animation, value));
    }

    public void recordTriggerAnimation(short animation)
    {
        recording.addRecord(new mUnitTriggerAnimationRecord(Time.timeSinceLevelLoad, animation));
    }

    public mUnitMovementsRecord getRecording()
    {
        return recording;
    }

    public void onDie(bool showAnimation = true)
    {
        recordBoolAnimation(mUnitBoolAnimationRecord.DEAD, true);
        enabled = false;
    }

    public void onDieFinal()
    {
    }
}
