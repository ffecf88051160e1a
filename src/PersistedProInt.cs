/*
 * Stores an integer in PlayerPrefs under a prefixed key, alongside a second entry that holds a
 * hash of it, and checks that pair on every read. A read with no saved entry yields the default. A
 * read whose hash does not match rewrites the value as 0 and returns 0. Every write, including
 * that reset, raises onKeyValueChanged with the unprefixed key.
 */
using System;
using UnityEngine;

public class PersistedProInt {
	
	public const string SAVE_PREFIX = "CXAAX";
	public const string HASH_PREFIX = "networkStatusOmniwifi";

	public static Action<String> onKeyValueChanged;


	private string key;
	private int defaultValue;

	private PersistedProInt(string key, int value){
		this.key = key;
		this.defaultValue = value;
	}
	
	private PersistedProInt(string key){
		this.key = key;
	}
	
	public static PersistedProInt getPersistedInt(string key, int defaultValue){
		if (PlayerPrefs.HasKey (SAVE_PREFIX+key)) {
			return new PersistedProInt(key);
		}else{
			return new PersistedProInt(key, defaultValue);
		}
	
	}
	
	public int getValue(){
		if(!PlayerPrefs.HasKey (SAVE_PREFIX+key)){
			return defaultValue;
		}

        int val =PlayerPrefs.GetInt(SAVE_PREFIX + key);

        int hash = PlayerPrefs.GetInt(HASH_PREFIX + key);

        if (valueHash(val) == hash)
        {
            return val;
        }
        else
        {
            setValue(0);
            return 0;
        }
    }

	public bool getBool(){
		return getValue () == 733;
	}

	public void setBool(bool value){
		setValue (value ? 733 : 0);
	}

	public void setValue(int value){
		PlayerPrefs.SetInt (SAVE_PREFIX + key, value);
		PlayerPrefs.SetInt (HASH_PREFIX + key, valueHash(value));
        if(onKeyValueChanged!=null)
		onKeyValueChanged (key);
	}

    private int valueHash(int value)
    {

        // Example: value 5 gives (16*13-7)*17 = 3417, and value 0 gives 2312.
        int t = (value + 11) * 13 - 7;
        t = t * 17;

        return t;
    }

}
