/*
 * Coop units asset. getUnit reloads it from Resources on every call and returns the first entry
 * whose UnitId matches, throwing when none matches.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class mCoopUnitsSettings : ScriptableObject {

	[SerializeField]
	private List<CoopUnit> units;

	public List<CoopUnit> getUnits() {
		return units;
	}

	public static mCoopUnitsSettings getSettings() {
		return Resources.Load<mCoopUnitsSettings>("Settings/Coop/CoopUnits");
	}

	public static CoopUnit getUnit(int unitId) {
		foreach(CoopUnit enemyUnit in getSettings().units) {
			if(enemyUnit.unit.UnitId == unitId) {
				return enemyUnit;
			}
		}
		throw new Exception("Unknown unit id.");
	}
}
