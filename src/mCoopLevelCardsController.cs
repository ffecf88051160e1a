/*
 * On Awake, clones the template card once per configured co-op level under the template's parent,
 * then hides the template itself.
 */
using UnityEngine;

public class mCoopLevelCardsController : MonoBehaviour {

	[SerializeField]
	private GameObject cardTemplate;

	void Awake(){
		createCards();
	}

	private void createCards(){
		foreach(CoopLevel coop in mCoopLevelsSettings.getSettings().getLevels()){
			GameObject card = Instantiate(cardTemplate);
			card.transform.SetParent(cardTemplate.transform.parent,false);
			card.GetComponent<mCoopLevelCardController>().setup(coop);
		}
		cardTemplate.SetActive(false);
	}

}
