/*
 * In Start, clones the template card under the same parent once per configured unit, initialises
 * each clone with its unit, then hides the template.
 */
using UnityEngine;

public class ShopCloneCardsController : MonoBehaviour {

	[SerializeField]
	private GameObject templateCard;

	// Use this for initialization
	void Start () {
		foreach(Unit unit in UnitsSettings.getSettings().getUnits()) {
			GameObject newCloneCard = Instantiate(templateCard, templateCard.transform.parent);
			newCloneCard.GetComponent<ShopCloneCardController>().initialise(unit.unit);
		}
		templateCard.SetActive(false);
	}
}
