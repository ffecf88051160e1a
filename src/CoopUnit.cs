/*
 * Serializable wrapper holding one mPlayerUnit for the coop units list.
 */
using System;

[Serializable]
public struct CoopUnit {
	public mPlayerUnit unit;
}
