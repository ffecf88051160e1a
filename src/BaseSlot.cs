/*
 * Asks MultiplayerGameController to spawn this slot's object and moves the result under the slot's
 * parent. It limits each IBaseMovement in the object, including inactive children, to the band
 * from minX to maxX around the slot's x.
 */
using UnityEngine;

public class BaseSlot : MonoBehaviour {
	public enum NetworkMessageType {
		Spawn
	}

	[SerializeField]
	private int slotID;
	[SerializeField]
	private bool equipmentSlot;

	[SerializeField]
	private float minX, maxX;

	public int SlotID {
		get {
			return slotID;
		}
	}

	private void OnDrawGizmosSelected() {
		Gizmos.color = Color.yellow;
		Gizmos.DrawWireCube(transform.position + new Vector3(0, 2.5f, 0), new Vector3(2, 5, 1));
	}

	public void SpawnObject(bool local) {
		GameObject g = MultiplayerGameController.GetInstance().SpawnBaseSlot(slotID, equipmentSlot, transform, local);

		if (g != null) {
			g.transform.SetParent(transform.parent);

			IBaseMovement[] baseMovements = g.GetComponentsInChildren<IBaseMovement>(true);

			foreach (IBaseMovement i in baseMovements) {
				// For example, a slot at x 10 with minX -2 and maxX 3 gives bounds of 8 to 13.
				i.setBounds(transform.position.x + minX, transform.position.x + maxX);
			}
		}
	}
}
