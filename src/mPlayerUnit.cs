/*
 * Read-only unit data asset, created from the Coop/Unit menu: id, display name, price and card
 * sprite, all set in the editor.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Coop/Unit")]
public class mPlayerUnit : ScriptableObject {

	[SerializeField]
	private int unitId;

	[SerializeField]
	private string unitName;

	[SerializeField]
	private int price;

	[SerializeField]
	private Sprite card;

	public int UnitId {
		get { return unitId; }
	}

	public string UnitName {
		get { return unitName; }
	}

	public int Price {
		get { return price; }
	}

	public Sprite Card {
		get { return card; }
	}
}
