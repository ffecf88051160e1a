/*
 * Coop levels asset, loaded from Resources on each getSettings call. getLevel returns the first
 * level whose buildIndex matches, or null. getCurrentLevelSettings applies getLevel to the current
 * scene's build index.
 */
using System.Collections.Generic;
using UnityEngine;

public class mCoopLevelsSettings : ScriptableObject {

	[SerializeField]
	private List<CoopLevel> levels;

	public List<CoopLevel> getLevels() {
		return levels;
	}

	public static mCoopLevelsSettings getSettings() {
		return Resources.Load<mCoopLevelsSettings>("Settings/Coop/CoopLevels");
	}

	public mCoopLevelSettings getLevel(int levelId) {
		foreach(CoopLevel ecl in levels) {
			if(ecl.level.buildIndex == levelId) {
				return ecl.level;
			}
		}
		return null;
	}

	public static mCoopLevelSettings getCurrentLevelSettings() {
		return getSettings().getLevel(mSceneManager.getCurrentBuildIndex());
	}

}
