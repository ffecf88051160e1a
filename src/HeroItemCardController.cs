/*
 * Fills one hero item card with its sprite, rarity frame, lock or price state, an equipped offset
 * and a tutorial arrow used only for item 408. While enabled, it listens for hero item purchases
 * and detail-view events so the arrow can be checked again. The arrow shows only on item 408's
 * card while no hero item is unlocked.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class HeroItemCardController : MonoBehaviour {

	[SerializeField]
	private Sprite commonSprite;

	[SerializeField]
	private Sprite rareSprite;

	[SerializeField]
	private Sprite epicSprite;

	[SerializeField]
	private Image image;

	[SerializeField]
	private Image rarityImage;

	[SerializeField]
	private GameObject locked;

	[SerializeField]
	private GameObject price;

	[SerializeField]
	private Text priceText;

	private int itemId;

	[SerializeField]
	private GameObject tutorialArrow;

	[SerializeField]
	private RectTransform cardTransform;

	/// <summary>
	/// itemId is stored first because the arrow checks and callbacks compare against it. A rarity
	/// with no case, such as LEGENDARY, leaves rarityImage unchanged.
	/// </summary>
	public void showItem(Item item) {
		itemId = item.getItemId();
		image.sprite = item.getOutgameSprite();
		switch (item.getRarity()) {
			case ItemRarity.COMMON:
				rarityImage.sprite = commonSprite;
				break;
			case ItemRarity.RARE:
				rarityImage.sprite = rareSprite;
				break;
			case ItemRarity.EPIC:
				rarityImage.sprite = epicSprite;
				break;
		}

		// Cards without lock or price objects skip this. Undiscovered items show the lock,
		// discovered but locked items show the yellow coin price, and unlocked items show neither.
		if(locked != null && price != null) {
			if(!item.isDiscovered()) {
				locked.SetActive(true);
				price.SetActive(false);
			} else if(!item.isUnlocked()) {
				locked.SetActive(false);
				priceText.text = "" + item.getYellowCoinPrice();
				// The price object is not activated here; the routine turns it on, off, then on
				// again across two frames.
				StartCoroutine(resizePriceRoutine());
			} else {
				locked.SetActive(false);
				price.SetActive(false);
			}
		}

		checkForTutorialArrow();

		bool equipped = Singleton<mUserProgressManager>.Instance.getHeroProgress().isItemEquipped(item);
		// Equipped items sit 15 units higher; all others sit at 0.
		if(cardTransform != null)
		cardTransform.anchoredPosition = new Vector2(0, equipped ? 15 : 0);
	}

	void OnEnable() {
		Singleton<GlobalCallbacksManager>.Instance.onHeroItemPurchased += itemPurchased;
		Singleton<GlobalCallbacksManager>.Instance.onHeroItemDetailShown += itemDetailShown;
	}

	void itemDetailShown(int itemId, bool shown) {
		if(tutorialArrow == null) {
			return;
		}
		// Opening item 408's detail hides the arrow. Any other detail event, or closing a detail,
		// re-runs the usual check.
		if(shown && itemId == 408) {
			tutorialArrow.SetActive(false);
		} else {
			checkForTutorialArrow();
		}
	}

	void itemPurchased(int itemId, string type, int price) {
		checkForTutorialArrow();
	}

	void OnDisable() {
		Singleton<GlobalCallbacksManager>.Instance.onHeroItemPurchased -= itemPurchased;
		Singleton<GlobalCallbacksManager>.Instance.onHeroItemDetailShown -= itemDetailShown;
	}

	void checkForTutorialArrow() {
		// Only the card holding item 408 manages its arrow; other cards never touch theirs.
		if(itemId != 408) {
			return;
		}

		if(tutorialArrow == null) {
			return;
		}

		if(!Singleton<mUserProgressManager>.Instance.getHeroProgress().isAnyItemUnlocked()) {
			tutorialArrow.SetActive(true);
		} else {
			tutorialArrow.SetActive(false);
		}
	}

	/// <summary>
	/// Leaves the price object active after toggling it over two frames.
	/// </summary>
	IEnumerator resizePriceRoutine() {
		price.SetActive(true);
		yield return null;
		price.SetActive(false);
		yield return null;
		price.SetActive(true);
	}
}
