/*
 * Loads the equipment settings asset from Resources and looks units up by id. Each unit's damage
 * per second is read from a list indexed by level.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BaseSettings : ScriptableObject {

	[Serializable]
	public class EquipmentUnit {
		public int unitId;

		public List<float> dpsPerLevel;

		public float getDamagePerSecond(int level) {
			// Levels start at 1, so level 1 reads index 0. Level 0 or a level past the end of the
			// list throws.
			return dpsPerLevel[level - 1];
		}
	}

	[SerializeField]
	private List<EquipmentUnit> equipmentUnits;

	public static BaseSettings getSettings() {
		return Resources.Load<BaseSettings>("Settings/Base/BaseSettings");
	}

	public EquipmentUnit getEquipmentUnit(int unitId) {
		// The search returns the first unit with a matching id, so a later unit with the same id
		// is never reached.
		foreach(EquipmentUnit unit in equipmentUnits) {
			if(unit.unitId == unitId) {
				return unit;
			}
		}
		throw new Exception("Unknown equipment unit id.");
	}
}
