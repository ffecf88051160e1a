/*
 * Confirmation dialog. initialise shows it with the item name and price and stores the callback.
 * yes hides it and then runs the callback, so initialise must come first; no only hides it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ShopItemPurchaseConfirmationController : MonoBehaviour {

	private Action purchaseCallback;

	[SerializeField]
	private Text message;

	[SerializeField]
	private Text priceText;

	public void initialise(string itemName, int price, Action purchaseCallback) {
		gameObject.SetActive(true);
		this.purchaseCallback = purchaseCallback;
		message.text = "Do you want to buy " + itemName + "?";
		priceText.text = "" + price;
	}

	public void yes() {
		gameObject.SetActive(false);
		purchaseCallback();
	}

	public void no() {
		gameObject.SetActive(false);
	}
}
