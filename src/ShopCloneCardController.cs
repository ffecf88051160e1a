/*
 * Shop card for one unit: shows its name, price and card art, swaps the buy button for a bought
 * marker by unlock state, and buys through a confirmation dialog or opens the missing-coins
 * dialog.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopCloneCardController : MonoBehaviour {

	[SerializeField]
	private Text unitName, price;
	[SerializeField]
	private Image card;
	[SerializeField]
	private GameObject boughtObject, buyButton;
	[SerializeField]
	private ShopItemPurchaseConfirmationController purchaseConfirmation;
	[SerializeField]
	private CoinsMissingDialog coinsMissingDialog;

	private mPlayerUnit unit;

	public void initialise(mPlayerUnit unit) {
		this.unit = unit;
		unitName.text = unit.UnitName;
		price.text = "" + unit.Price;
		card.sprite = unit.Card;
		showState();
	}

	private void showState() {
		bool bought = Singleton<mUserProgressManager>.Instance.isUnitUnlocked(unit.UnitId);
		boughtObject.SetActive(bought);
		buyButton.SetActive(!bought);
	}

	public void buy() {
		if(CurrencyManager.GetCurrentMoney() >= unit.Price) {
			// Purchase runs only if the player confirms; money is checked here, not again inside
			// purchase.
			purchaseConfirmation.initialise(unit.UnitName, unit.Price, purchase);
		} else {
			coinsMissingDialog.showDialog(true);
		}
	}

	private void purchase() {
		CurrencyManager.SpendMoney(unit.Price);
		Singleton<mUserProgressManager>.Instance.unlockUnit(unit.UnitId);
		Singleton<mSfxManager>.Instance.playClip(mSfxClip.COINS_DROP);
		// Refreshing state hides the buy button now that the unit is unlocked.
		showState();
	}
}
