/*
 * Serializable struct whose only field is a single HeadItem reference.
 */
using System;

[Serializable]
public struct HeadItemStruct {
	public HeadItem headItem;
}
