/*
 * Exposes the unit id set in the inspector.
 */
using UnityEngine;

public class Character : MonoBehaviour {

	[SerializeField]
	private int unitId;

	public int getUnitId() {
		return unitId;
	}
}
