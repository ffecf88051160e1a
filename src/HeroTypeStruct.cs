/*
 * Serializable struct whose only field is a single HeroType reference.
 */
using System;

[Serializable]
public struct HeroTypeStruct {
	public HeroType heroType;
}
