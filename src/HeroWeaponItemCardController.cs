/*
 * Shows the weapon card's tutorial arrow only while the hero is unlocked and no hero item is.
 * Awake sets the arrow, and each hero item purchase received while enabled re-runs Awake to update
 * it.
 */
using UnityEngine;

public class HeroWeaponItemCardController : MonoBehaviour {

	[SerializeField]
	private GameObject tutorialArrow;

	void Awake () {
		if(Singleton<mUserProgressManager>.Instance.getHeroProgress().isHeroUnlocked() && !Singleton<mUserProgressManager>.Instance.getHeroProgress().isAnyItemUnlocked()) {
			tutorialArrow.SetActive(true);
		} else {
			tutorialArrow.SetActive(false);
		}
	}

	void OnEnable() {
		Singleton<GlobalCallbacksManager>.Instance.onHeroItemPurchased += itemPurchased;
	}

	void itemPurchased (int itemId, string type, int price) {
		Awake();
	}

	void OnDisable() {
		Singleton<GlobalCallbacksManager>.Instance.onHeroItemPurchased -= itemPurchased;
	}
}
