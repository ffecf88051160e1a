/*
 * Settings asset listing hero types. getHeroType returns the first entry whose genotype id matches
 * the given one, and throws when none matches.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "Hero Settings", menuName = "Hero/Settings")]
public class HeroTypesSettings : ScriptableObject {

	[SerializeField]
	private List<HeroTypeStruct> heroTypes;

	public List<HeroTypeStruct> geHeroTypes() {
		return heroTypes;
	}

	public static HeroTypesSettings getSettings() {
		// Loads on every call; Resources.Load returns null if no asset is at this path.
		return Resources.Load<HeroTypesSettings>("Settings/Hero/HeroTypesSettings");
	}

	public HeroType getHeroType(GenoType gntype) {
		foreach(HeroTypeStruct ht in heroTypes) {
			if(ht.heroType.getGenoType().getId() == gntype.getId()) {
				return ht.heroType;
			}
		}
		throw new Exception("Genotype nema nastavanej HeroType vole");
	}
}
