/*
 * While enabled, checks every 1.02 seconds how many coin cards other than the wild card are
 * active, and shows the wild card only when that count is odd.
 */
using System.Collections;
using UnityEngine;

public class CoinsOffersPanelController : MonoBehaviour {

	[SerializeField]
	private GameObject[] coinsCards;

	[SerializeField]
	private GameObject wildCard;

	private void OnEnable() {
		StartCoroutine(checkingRoutine());
	}

	private IEnumerator checkingRoutine() {
		while(true) {
			setEnabled();
			yield return new WaitForSeconds(1.02f);
		}
	}

	private void setEnabled() {
		int activeCards = 0;
		foreach(GameObject card in coinsCards) {
			if(card.activeInHierarchy) {
				if(card != wildCard) {
					activeCards++;
				}
			}
		}
		// E.g. three other active cards gives 3 % 2 == 1, so it shows.
		wildCard.SetActive(activeCards % 2 == 1);
	}

}
