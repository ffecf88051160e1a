/*
 * Serializable struct whose only field is a single LegsItem reference.
 */
using System;

[Serializable]
public struct LegsItemStruct {
	public LegsItem legsItem;
}
