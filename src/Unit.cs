using System;
using System.Collections.Generic;

[Serializable]
public struct Unit {
	public mPlayerUnit unit;

	public List<float> dpsPerLevel;

	public float guestDpsCoeficient;

	/// <summary>
	/// Levels start at 1, so level 1 reads the first entry.
	/// </summary>
	public float getDPS(int level, bool guestUnit) {
		float dps = dpsPerLevel[level - 1];
		if (guestUnit) {
			dps *= guestDpsCoeficient;
		}
		return dps;
	}
}
