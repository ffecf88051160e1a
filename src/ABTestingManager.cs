/*
 * Keeps a persisted A/B group in PlayerPrefs under one key, holding either YES_VALUE or NO_VALUE,
 * and reports it to analytics. On Start, a missing or unrecognised stored value is replaced by a
 * fresh assignment, and then the group is passed on as the analytics testing dimension.
 * getTestingValue reads the same key and is true only for YES_VALUE.
 */
using System;
using UnityEngine;

public class ABTestingManager : Singleton<ABTestingManager>
{
    const string TESTING_KEY = "abt45st";
    const string YES_VALUE = "HARD";
    const string NO_VALUE = "EASY";

    public void initialise() {

    }

    void Start()
    {
        if(!PlayerPrefs.HasKey(TESTING_KEY) || (!PlayerPrefs.GetString(TESTING_KEY).Equals(YES_VALUE) && !PlayerPrefs.GetString(TESTING_KEY).Equals(NO_VALUE)))
        {
            assignGroup();
        }
        assignDimension();
        
    }

    public bool getTestingValue()
    {
        return PlayerPrefs.GetString(TESTING_KEY).Equals(YES_VALUE);
    }

    void assignGroup() {
        if(UnityEngine.Random.Range(0f, 1f)>0f)
        {
            PlayerPrefs.SetString(TESTING_KEY, YES_VALUE);
           
        }
        else
        {
            PlayerPrefs.SetString(TESTING_KEY, NO_VALUE);            
        }
    }

    void assignDimension()
    {
        // A stored value matching neither constant sets no dimension at all.
        if(PlayerPrefs.GetString(TESTING_KEY).Equals(YES_VALUE))
        {
            Singleton<AnalyticsManager>.Instance.setTestingDimension(YES_VALUE);
        }
        else if(PlayerPrefs.GetString(TESTING_KEY).Equals(NO_VALUE))
        {
            Singleton<AnalyticsManager>.Instance.setTestingDimension(NO_VALUE);
        }
    }
}
