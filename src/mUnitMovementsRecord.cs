/*
 * Holds one unit's recording: its id, spawn time and spawn point, plus an ordered list of records.
 * Playback state (clone, cursor, isSpawned, ended) is not serialized, so prepareRecording must run
 * before executeRecord after loading. Records replay in insertion order, one per executeRecord,
 * until ended is set.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

[System.Serializable]
public class mUnitMovementsRecord  {

    [NonSerialized]
    public bool isSpawned;
    [NonSerialized]
    public bool ended;
    [NonSerialized]
    private mCloneController clone;

   
    private List<mUnitRecord> records = new List<mUnitRecord>(2048);

    private int unitId;
    private float spawnTime;
    /// <summary>
    /// Only x and y are kept, so getSpawnPosition returns z as 0.
    /// </summary>
    private float spawnX;
    private float spawnY;

    [NonSerialized]
    private int currentRecordPosition;

    public mUnitMovementsRecord(int unitId, float spawnTime, Vector3 spawnPosition)
    {
        this.unitId = unitId;
        this.spawnTime = spawnTime;
        this.spawnX = spawnPosition.x;
        this.spawnY = spawnPosition.y;
    }

    public void prepareRecording(mCloneController clone)
    {
        currentRecordPosition = 0;
        this.clone = clone;
        isSpawned = true;
        ended = false;
    }

    public mUnitRecord getCurrentRecord()
    {
        return records[currentRecordPosition];
    }

    public void executeRecord()
    {
        getCurrentRecord().applyRecord(clone);
        currentRecordPosition++;

        // With 3 records, the third call moves the cursor to 3 and sets ended. A further call
        // would index past the list and throw ArgumentOutOfRangeException.
        if (currentRecordPosition >= records.Count)
            ended = true;

    }

    public void addRecord(mUnitRecord record)
    {
        records.Add(record);
    }

    public float getSpawnTime()
    {
        return spawnTime;
    }

    public int getUnitId()
    {
        return unitId;
    }

    public Vector3 getSpawnPosition()
    {
        return new Vector3(spawnX, spawnY);
    }

    public override string ToString()
    {
        return "UnitRecording: records count- " + records.Count + "unitId- "+ unitId+ "spawnTime- "+spawnTime;
    }
}
