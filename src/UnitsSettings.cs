/*
 * Unit settings asset loaded from Resources, with lookup of a unit entry by id.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class UnitsSettings : ScriptableObject {

	[SerializeField]
	private List<Unit> units;

	public List<Unit> getUnits() {
		return units;
	}

	public static UnitsSettings getSettings() {
		return Resources.Load<UnitsSettings>("Settings/Units");
	}

	public static Unit getUnit(int unitId) {
		foreach(Unit unit in getSettings().units) {
			if(unit.unit.UnitId == unitId) {
				return unit;
			}
		}
		// An id not in the list throws rather than returning a default entry.
		throw new Exception("Unknown unit id.");
	}
}
