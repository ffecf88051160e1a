/*
 * Pairs a coop level settings asset with a required star count.
 */
using System;

[Serializable]
public struct CoopLevel {
	public int starsRequired;

	public mCoopLevelSettings level;
}
