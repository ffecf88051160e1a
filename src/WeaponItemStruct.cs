/*
 * Serializable struct whose only field is a single WeaponItem reference.
 */
using System;

[Serializable]
public struct WeaponItemStruct {
	public WeaponItem weaponItem;
}
