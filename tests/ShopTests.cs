/*
 * Covers the shop: what stays unlocked across a restart of the progress managers, the clone-card
 * list and its buy path through the confirmation and coins-missing dialogs, the tutorial arrow on
 * the shop button, and the side-button, price-alignment and background helpers. Objects are
 * assembled with build, create and obj, and private fields are injected with set before the
 * objects are enabled.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class ShopTests : MenuTest
{
	[Fact]
	public void unitsItemsAndHeroTypesBoughtStayBoughtAcrossARestart()
	{
		// Records the last id passed to onUnitPurchased. After all three unlocks it must be 3, the
		// unit's id.
		int purchased = 0;
		Action<int> onPurchase = id => purchased = id;
		mBoughtItemsManager.onUnitPurchased += onPurchase;
		mUserProgressManager.Instance.unlockUnit(3);
		mUserProgressManager.Instance.getHeroProgress().unlockItem(201);
		mUserProgressManager.Instance.getHeroProgress().unlockHeroType(2);
		mBoughtItemsManager.onUnitPurchased -= onPurchase;
		Assert.Equal(3, purchased);

		// Destroying both singletons and stepping once forces new instances, which must load
		// unlocks from storage. Unit 1 and item 0 read as unlocked without ever being bought.
		mUserProgressManager before = mUserProgressManager.Instance;
		Object.Destroy(before.gameObject);
		Object.Destroy(mBoughtItemsManager.Instance.gameObject);
		Engine.Step(0.02f);
		mUserProgressManager after = mUserProgressManager.Instance;
		Assert.NotSame(before, after);
		Assert.True(after.isUnitUnlocked(3) && after.isUnitUnlocked(1) && !after.isUnitUnlocked(2));
		Assert.True(after.getHeroProgress().isItemUnlocked(201) && after.getHeroProgress().isItemUnlocked(0));
		Assert.False(after.getHeroProgress().isItemUnlocked(408));
		Assert.True(after.getHeroProgress().isHeroTypeUnlocked(2) && !after.getHeroProgress().isHeroTypeUnlocked(3));
	}

	[Fact]
	public void cloneCardsFollowTheSettingsAndBuyThroughTheDialogs()
	{
		ShopNavigator shop = build<ShopNavigator>();
		// Three page toggles. The coins-missing dialog switches to page 1 in its coin form and to
		// page 2 in its DNA form.
		Toggle[] pages = { create<Toggle>(), create<Toggle>(), create<Toggle>() };
		set(shop, "pageButtons", pages);
		shop.gameObject.SetActive(true);
		ShopItemPurchaseConfirmationController confirm = build<ShopItemPurchaseConfirmationController>();
		CoinsMissingDialog missing = build<CoinsMissingDialog>();
		ShopCloneCardsController cards = build<ShopCloneCardsController>();
		// The template card is wired to both dialogs, so every card cloned from it buys through
		// them.
		ShopCloneCardController template = obj(cards, "templateCard").AddComponent<ShopCloneCardController>();
		set(template, "purchaseConfirmation", confirm);
		set(template, "coinsMissingDialog", missing);
		fill(template);
		cards.gameObject.SetActive(true);
		Engine.Step(0.02f);

		ShopCloneCardController[] shown = cards.GetComponentsInChildren<ShopCloneCardController>();
		// Six cards come from the settings. The first, Rifleman, is already bought; the second,
		// Sniper, costs 150 and shows a buy button.
		Assert.Equal(6, shown.Length);
		Assert.Equal("Rifleman", text(shown[0], "unitName"));
		Assert.True(obj(shown[0], "boughtObject").activeSelf);
		ShopCloneCardController sniper = shown[1];
		Assert.Equal("150", text(sniper, "price"));
		Assert.True(obj(sniper, "buyButton").activeSelf);

		// With no coins, buying opens the coins-missing dialog instead of the confirmation.
		sniper.buy();
		Assert.True(missing.gameObject.activeSelf);
		Assert.Equal("not enough coins!", text(missing, "header"));
		missing.getMore();
		Assert.True(pages[1].isOn);
		Assert.False(missing.gameObject.activeSelf);
		// showDialog(false) switches the dialog to its DNA form, with "get dna" as its button
		// text.
		missing.showDialog(false);
		Assert.Equal("get dna", text(missing, "buttonText"));
		missing.getMore();
		Assert.True(pages[2].isOn);

		// With 200 coins, declining keeps the unit locked, while accepting charges 150 and leaves
		// 50, and the card swaps its buy button for the bought marker.
		CurrencyManager.AddMoney(200);
		sniper.buy();
		Assert.Equal("Do you want to buy Sniper?", text(confirm, "message"));
		confirm.no();
		Assert.False(mUserProgressManager.Instance.isUnitUnlocked(2));
		sniper.buy();
		confirm.yes();
		Assert.Equal(50, CurrencyManager.GetCurrentMoney());
		Assert.True(mUserProgressManager.Instance.isUnitUnlocked(2));
		Assert.True(obj(sniper, "boughtObject").activeSelf);
		Assert.False(obj(sniper, "buyButton").activeSelf);
	}

	/// <summary>
	/// Builds a new shop button with its arrow hidden and reports whether enabling it showed the
	/// arrow.
	/// </summary>
	static bool shopArrow()
	{
		ShopButtonController button = build<ShopButtonController>();
		obj(button, "tutorialArrow").SetActive(false);
		button.gameObject.SetActive(true);
		return obj(button, "tutorialArrow").activeSelf;
	}

	[Fact]
	public void shopArrowLeadsToAFirstUnitThenToAFirstHeroItem()
	{
		// The arrow shows once 100 coins are held, hides when unit 2 is owned, shows again after
		// the hero is unlocked, and hides once item 408 is bought.
		Assert.False(shopArrow());
		CurrencyManager.AddMoney(100);
		Assert.True(shopArrow());
		mUserProgressManager.Instance.unlockUnit(2);
		Assert.False(shopArrow());
		mUserProgressManager.Instance.getHeroProgress().unlockHero();
		Assert.True(shopArrow());
		mUserProgressManager.Instance.getHeroProgress().unlockItem(408);
		Assert.False(shopArrow());
	}

	[Fact]
	public void sideButtonsPriceAlignmentAndBackgroundFollowTheShop()
	{
		ShopSideButtonController side = build<ShopSideButtonController>();
		side.gameObject.AddComponent<Toggle>();
		// With active true the side button fires "selected" when enabled, and turning its toggle
		// off adds "notselected".
		Animator animator = side.gameObject.AddComponent<Animator>();
		set(side, "active", true);
		UnityCardPriceAlign align = build<UnityCardPriceAlign>();
		// A five-character price leads to a preferred width of 100 for the text and 28 for the
		// coin, and the fitter is turned back on.
		align.text.AddComponent<Text>().text = "12345";
		align.text.AddComponent<LayoutElement>();
		align.coin.AddComponent<LayoutElement>();
		align.fitter.enabled = false;
		ShopBackgroundController background = build<ShopBackgroundController>();
		// The background is expected to sit at y 3, halfway between targets at y 2 and y 4.
		RectTransform a = new GameObject("a", typeof(RectTransform)).GetComponent<RectTransform>(), b = new GameObject("b", typeof(RectTransform)).GetComponent<RectTransform>();
		a.position = new Vector3(0, 2); b.position = new Vector3(0, 4);
		set(background, "targets", new[] { a, b });
		Screen.height = 700;
		foreach (Component c in new Component[] { side, align, background }) c.gameObject.SetActive(true);
		Engine.Step(0.02f);
		side.GetComponent<Toggle>().isOn = false;

		Assert.Equal(new[] { "selected", "notselected" }, animator.triggers);
		Assert.Equal(100f, align.text.GetComponent<LayoutElement>().preferredWidth, 3);
		Assert.Equal(28f, align.coin.GetComponent<LayoutElement>().preferredWidth, 3);
		Assert.True(align.fitter.enabled);
		Assert.Equal(3f, background.transform.position.y, 3);
	}
}
