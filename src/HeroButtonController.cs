/*
 * Drives the shop's hero button. With the hero unlocked, Start hides the lock and shows the
 * preview, and a click opens the hero detail. Otherwise the lock stays and a click shows a toast.
 * Awake turns the tutorial arrow on while the hero is unlocked but no item is, and a hero item
 * purchase hides it.
 */
using UnityEngine;

public class HeroButtonController : MonoBehaviour {

	[SerializeField]
	private GameObject lockedObject;

	[SerializeField]
	private GameObject previewObject;

	[SerializeField]
	private GameObject tutorialArrow;

	private void Awake() {
		if(Singleton<mUserProgressManager>.Instance.getHeroProgress().isHeroUnlocked() && !Singleton<mUserProgressManager>.Instance.getHeroProgress().isAnyItemUnlocked()) {
			tutorialArrow.SetActive(true);
		}
			
	}

	// Use this for initialization
	private void Start () {
		if(Singleton<mUserProgressManager>.Instance.getHeroProgress().isHeroUnlocked()) {
			lockedObject.SetActive(false);
			previewObject.SetActive(true);
		} else {
			lockedObject.SetActive(true);
		}
	}

	public void clicked() {
		if(Singleton<mUserProgressManager>.Instance.getHeroProgress().isHeroUnlocked()) {
			ShopNavigator.instance.showHeroDetail(false);
		} else {
			ToastMessageManager.showMessage("Locked \n complete \"The Hero\" mission");
		}
	}

	void OnEnable() {
		Singleton<GlobalCallbacksManager>.Instance.onHeroItemPurchased += itemPurchased;
	}

	private void itemPurchased(int itemId, string type, int price) {
		if(tutorialArrow.activeInHierarchy) {
			tutorialArrow.SetActive(false);
		}
	}

	void OnDisable() {
		// Pairs with OnEnable, so a disabled button stops receiving purchase events and the
		// singleton drops this handler.
		Singleton<GlobalCallbacksManager>.Instance.onHeroItemPurchased -= itemPurchased;
	}
}
