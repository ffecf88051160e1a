/*
 * Drives the hero feature through menu objects built by MenuTest. Completing mission 12 unlocks
 * the hero and announces it once, in a toast, in the level progress list and in the mission-select
 * tip. Equipping an item checks that it is unlocked and writes its id to a persisted value. The
 * other tests feed the equipped items to the stats panel and the item cards, and compose the
 * preview from them. hero() always asks the progress manager for the current hero progress, so
 * each assertion sees the latest state.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HeroTests : MenuTest
{
	static HeroProgressManager hero() { return mUserProgressManager.Instance.getHeroProgress(); }

	/// <summary>
	/// Each call builds a new mission-select navigator, gives its tip one known text and starts the
	/// tip hidden. A visible tip afterwards can therefore only come from the navigator showing it
	/// during the 0.02-second step. Returns the tip's text, or null when the tip stayed hidden.
	/// </summary>
	static string missionSelectTip()
	{
		MissionsSelectNavigator select = build<MissionsSelectNavigator>();
		TipManager tip = (TipManager)get(select, "heroUnlockedTips");
		tip.texts = new[] { "Your hero is ready!" };
		tip.gameObject.SetActive(false);
		select.gameObject.SetActive(true);
		Engine.Step(0.02f);
		return tip.gameObject.activeSelf ? tip.txt.text : null;
	}

	[Fact]
	public void missionTwelveUnlocksTheHeroOnceAndEquippingIsSavedPerGenotype()
	{
		mUserProgressManager.Instance.init();
		completeMission(11, 1);
		Assert.False(hero().isHeroUnlocked());
		// Mission 12 is completed twice to check that the unlock happens only once: Assert.Single
		// below fails if the second completion adds another progress entry.
		completeMission(12, 1);
		completeMission(12, 1);
		Assert.True(hero().isHeroUnlocked());
		Assert.Equal("Hero unlocked.", ToastMessageManager.Instance.GetComponent<Text>().text);
		Assert.Single(mUserProgressManager.Instance.getCurrentLevelProgress(), p => p.getText() == "'Hero' unit unlocked!");
		Assert.Same(GenoType.ARMSTRONG, hero().getCurrentHero().getHeroType().getGenoType());
		// Each call builds a fresh navigator, yet only the first visit shows the tip, so the shown
		// state is remembered outside the navigator.
		Assert.Equal("Your hero is ready!", missionSelectTip());
		Assert.Null(missionSelectTip());

		HeadItem helmet = HeadItemSettings.getSettings().getHeadItem(101);
		Assert.Equal(100, hero().getCurrentHero().Head.getItemId());
		// Equipping helmet 101 before it is unlocked throws. After unlockItem the same call
		// succeeds and stores that very instance.
		Assert.Throws<Exception>(() => hero().EquipItem(ItemType.HEAD, helmet));
		hero().unlockItem(101);
		hero().EquipItem(ItemType.HEAD, helmet);
		Assert.Same(helmet, hero().getCurrentHero().Head);
		Assert.True(hero().getCurrentHero().Head.Equals(helmet));
		Assert.True(hero().isItemEquipped(helmet));
		// The head slot's item id is persisted under this key, and 101 is the helmet just
		// equipped.
		Assert.Equal(101, PersistedValue.getPersistedValue("1ekviptH", 0, true).getValue());

		// Writing 199 straight to the key leaves the current hero reading item 100, the head it
		// started with, as the next assertion expects.
		PersistedValue.getPersistedValue("1ekviptH", 0, true).setValue(199);
		Assert.Equal(100, hero().getCurrentHero().Head.getItemId());
	}

	[Fact]
	public void statsPanelAndItemCardsShowTheItemsNumbersLockAndPrice()
	{
		// Before the hero is unlocked, clicking the hero button only shows a toast naming the
		// mission that unlocks it.
		HeroButtonController button = build<HeroButtonController>();
		button.gameObject.SetActive(true);
		button.clicked();
		Assert.Equal("Locked \n complete \"The Hero\" mission", ToastMessageManager.Instance.GetComponent<Text>().text);

		hero().unlockHero();
		hero().unlockItem(201);
		hero().EquipItem(ItemType.BODY, BodyItemSettings.getSettings().getBodyItem(201));
		hero().unlockItem(408);
		hero().EquipItem(ItemType.WEAPON, WeaponItemSettings.getSettings().getWeaponItem(408));
		// With body 201 and weapon 408 equipped, the panel shows base attack 5 and signed bonuses.
		// The second ability's text is filled, so its "none" placeholder stays hidden.
		HeroStatsPanelController stats = build<HeroStatsPanelController>();
		stats.showStats(hero().getCurrentHero());
		Assert.Equal("5", text(stats, "baseAttack"));
		Assert.Equal("+3", text(stats, "bonusAttack"));
		Assert.Equal("+4", text(stats, "bonusDefense"));
		Assert.Equal("-1", text(stats, "bonusSpeed"));
		Assert.Equal("Bullets hurt less", text(stats, "ability1Text"));
		Assert.Equal("Knocks enemies back", text(stats, "ability2Text"));
		Assert.False(obj(stats, "ability2None").activeSelf);

		HeroItemCardController hidden = build<HeroItemCardController>(), priced = build<HeroItemCardController>();
		hidden.gameObject.SetActive(true);
		priced.gameObject.SetActive(true);
		// Head 102 is not unlocked, so its card shows the lock and hides the price, while head 101
		// shows its price of 250. Engine.Run gives the cards time to update before the checks.
		hidden.showItem(HeadItemSettings.getSettings().getHeadItem(102));
		priced.showItem(HeadItemSettings.getSettings().getHeadItem(101));
		Engine.Run(0.1f);
		Assert.True(obj(hidden, "locked").activeSelf);
		Assert.False(obj(hidden, "price").activeSelf);
		Assert.False(obj(priced, "locked").activeSelf);
		Assert.True(obj(priced, "price").activeSelf);
		Assert.Equal("250", text(priced, "priceText"));

		// After mission 15 is completed, head 102 is no longer locked and its card shows a price
		// of 600.
		completeMission(15, 1);
		HeroItemCardController found = build<HeroItemCardController>();
		found.gameObject.SetActive(true);
		found.showItem(HeadItemSettings.getSettings().getHeadItem(102));
		Assert.False(obj(found, "locked").activeSelf);
		Assert.Equal("600", text(found, "priceText"));
	}

	[Fact]
	public void thePreviewComposesTheEquippedHero()
	{
		// The preview stays inactive until the composer and animator are attached, so activating
		// it composes the hero once, with the trousers sprite and the pistol animator.
		hero().unlockHero();
		GameObject preview = new GameObject("HeroPreview");
		preview.SetActive(false);
		HeroComposer composer = create<HeroComposer>();
		composer.transform.SetParent(preview.transform, false);
		Animator animator = composer.gameObject.AddComponent<Animator>();
		HeroPreviewController controller = preview.AddComponent<HeroPreviewController>();
		preview.SetActive(true);
		HeroBodyController body = composer.GetComponentInChildren<HeroBodyController>();
		Assert.NotNull(body.getHeadPlace().GetComponentInChildren<HeroHeadController>());
		Assert.Equal("Sprites/Hero/Legs/Trousers", ((SpriteRenderer[])get(body, "legs"))[1].sprite.name);
		Assert.Equal("Animations/Hero/Pistol", animator.runtimeAnimatorController.name);

		// After weapon 408 is equipped and the preview is rendered again, the old body is
		// destroyed (it compares equal to null), exactly one new body remains and the weapon is
		// the Shotgun clone.
		hero().unlockItem(408);
		hero().EquipItem(ItemType.WEAPON, WeaponItemSettings.getSettings().getWeaponItem(408));
		controller.renderPreview();
		Engine.Step(0.02f);
		Assert.Single(composer.GetComponentsInChildren<HeroBodyController>());
		Assert.Equal("Shotgun(Clone)", composer.GetComponentInChildren<HeroWeaponController>().name);
		Assert.True(body == null);
	}
}
