/*
 * In Awake, turns the tutorial arrow on when no unit is unlocked and money is at least 100, or
 * when the hero is unlocked with no item unlocked. It never turns the arrow off.
 */
using UnityEngine;

public class ShopButtonController : MonoBehaviour {

	[SerializeField]
	private GameObject tutorialArrow;

	// Use this for initialization
	private void Awake () {
		print("isItemUnlocked " + Singleton<mUserProgressManager>.Instance.getHeroProgress().isAnyItemUnlocked());
		if(!Singleton<mUserProgressManager>.Instance.isAnyUnitUnlocked() && CurrencyManager.GetCurrentMoney() >= 100) {
			tutorialArrow.SetActive(true);
		} else if(Singleton<mUserProgressManager>.Instance.getHeroProgress().isHeroUnlocked() && !Singleton<mUserProgressManager>.Instance.getHeroProgress().isAnyItemUnlocked()) {
			tutorialArrow.SetActive(true);
		}
	}	
}
