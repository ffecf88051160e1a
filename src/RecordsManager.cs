/*
 * Keeps per-level bests in PlayerPrefs, keyed by build index. Each check stores the new value and
 * returns true when it is lower than the stored one or none exists yet.
 */
using UnityEngine;

public class RecordsManager  {

	public static bool checkCLonesRecord(int cloneCount){
		// The HasKey test is needed because GetInt returns 0 for a missing key, and 0 is never
		// greater than a non-negative count.
		if (PlayerPrefs.GetInt ("leastClonesLvl" + mSceneManager.getCurrentBuildIndex ()) > cloneCount || !PlayerPrefs.HasKey("leastClonesLvl"+mSceneManager.getCurrentBuildIndex())) {
			PlayerPrefs.SetInt ("leastClonesLvl" + mSceneManager.getCurrentBuildIndex (), cloneCount);
			return true;
		}
		return false;
	}
	public static bool checkTimeRecord(int time){
		if (PlayerPrefs.GetInt ("bestTimeLvl" + mSceneManager.getCurrentBuildIndex ()) > time || !PlayerPrefs.HasKey("bestTimeLvl"+mSceneManager.getCurrentBuildIndex())) {
			PlayerPrefs.SetInt ("bestTimeLvl" + mSceneManager.getCurrentBuildIndex (), time);
			return true;
		}
		return false;
	}
}
