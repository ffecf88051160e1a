/*
 * Serializable struct whose only field is a single BodyItem reference.
 */
using System;

[Serializable]
public struct BodyItemStruct {
	public BodyItem bodyItem;
}
