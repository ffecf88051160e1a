/*
 * Contains two scenarios built from hand-made GameObjects. In the first, a player run is recorded
 * into GameController.movementRecords and then replayed by a spawned clone. In the second, a hero
 * weapon card's tutorial arrow, lock and price are checked against hero progress. The ammo helper
 * gives each soldier the same six weapon-part objects that AmmoCounter switches between, so the
 * player and the ally prefab share one layout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Clones replaying weapon actions and the carried flower, the hero's weapon card.</summary>
public class CloneWeaponAndHeroCardTests : GameTest
{
	static AmmoCounter ammo(GameObject u, int count)
	{
		// Parts 2, 3 and 5 (Drop, Gun2, Hand3) start hidden, so the first gun and hand show. The
		// clone checks later expect secondWeapon shown and disableWeapon hidden.
		var p = new[] { "Gun", "Hand", "Drop", "Gun2", "Muzzle2", "Hand3" }.Select(n => node(n, u)).ToArray();
		foreach (int i in new[] { 2, 3, 5 }) p[i].SetActive(false);
		return add<AmmoCounter>(u, ("currentAmmo", count), ("disableWeapon", p[0]), ("disableHand", p[1]), ("dropWeapon", p[2]),
			("secondWeapon", p[3]), ("secondShootPlace", p[4]), ("thirdHand", p[5]));
	}

	[Fact]
	public void ClonesReplayTheWeaponSwitchAndTheCarriedFlower()
	{
		// movementRecords is static, so it is cleared first to keep records left by other tests
		// out of the replay.
		GameController.movementRecords.Clear();
		var assets = node("Assets", null);
		var ally = node("Ally", assets);
		add<Animator>(ally);
		add<CloneUnitPackController>(ally);
		add<SoldierAllyController>(ally);
		add<SoldierShooting>(ally, ("shootPlace", node("Muzzle", ally)));
		ammo(ally, 0);
		var pack = node("Pack", assets);
		var unit = node("Unit", pack);
		var ui = node("UI", pack);
		add<Canvas>(ui);
		add<UnitPackController>(pack, ("unitObject", unit), ("allyPrefab", ally));
		// Zero gravity and zero jump speed keep the unit level. That way, moving right for 0.3
		// seconds reaches the flower at x = 2 and the unit picks it up.
		add<Rigidbody2D>(unit, ("gravityScale", 0f));
		add<BoxCollider2D>(unit);
		add<Animator>(unit);
		add<UnitPositionTracker>(unit);
		add<HealthCounter>(unit, ("health", 1));
		add<SoldierMovement>(unit, ("UI", ui), ("jumpSpeed", 0f));
		add<SoldierShooting>(unit, ("shootPlace", node("Muzzle", unit)), ("isPlayer", true));
		ammo(unit, 1);
		var cam = node("Camera", null);
		add<CameraFollow>(add<Camera>(cam).gameObject);
		var gc = add<GameController>(cam, ("clonePrefabs", new List<GameObject> { pack }));
		var clones = node("Clones", null);
		add<ClonesController>(clones);
		var machine = add<FriendlyCloningMachineManager>(node("Machine", null));
		var flower = node("Flower", null);
		flower.transform.position = new Vector3(2, 0, 0);
		add<BoxCollider2D>(flower, ("isTrigger", true));
		add<FlowerController>(flower, ("carryOffset", Vector3.up * 2));
		foreach (var g in new[] { cam, clones, machine.gameObject, flower }) g.SetActive(true);
		// A fresh record is opened before the machine spawns the player, so the run that follows
		// is captured in it.
		gc.currentRecord = new MovmentRecord(0);
		machine.spawnAnimEnd();
		var p = gc.player;
		p.GetComponent<SoldierMovement>().right(true);
		Engine.Run(0.3f);
		Assert.Same(p.transform, flower.transform.parent);
		// Spending the single round and the single health point are the actions the clone must
		// replay. The final checks expect the second weapon and the "dead" flag on the clone.
		p.GetComponent<AmmoCounter>().minusAmmo();
		p.GetComponent<HealthCounter>().incrementHealth(-1);
		flower.transform.position = p.transform.position;
		Engine.Step(0.02f);
		Assert.Null(flower.transform.parent);
		GameController.movementRecords.Add(gc.currentRecord);
		gc.currentRecord = new MovmentRecord(0);
		ClonesController.instance.Spawn();
		machine.spawnAnimEnd();
		var clone = ClonesController.instance.clones.Single();
		bool carried = false;
		// 25 steps of 0.02 seconds cover half a second. carried notes whether the clone held the
		// flower at any step, because by the end the clone has dropped it and died.
		for (int i = 0; i < 25; i++) { Engine.Step(0.02f); carried |= flower.transform.parent == clone.transform; }
		Assert.True(carried);
		Assert.Null(flower.transform.parent);
		Assert.Empty(ClonesController.instance.clones);
		var a = clone.GetComponent<AmmoCounter>();
		Assert.True(clone.GetComponent<Animator>().GetBool("secondWeapon") && a.secondWeapon.activeSelf && !a.disableWeapon.activeSelf);
		Assert.Same(a.secondShootPlace, clone.GetComponent<SoldierShooting>().shootPlace);
		Assert.True(clone.GetComponent<Animator>().GetBool("dead"));
	}

	[Fact]
	public void WeaponCardShowsItsArrowUntilTheFirstPaidItem()
	{
		var hero = mUserProgressManager.Instance.getHeroProgress();
		// The card is activated only after both controllers and their fields are in place.
		HeroItemCardController card()
		{
			var g = node("WeaponCard", null);
			var arrow = node("Arrow", g);
			var price = node("Price", g);
			var c = add<HeroItemCardController>(g, ("image", add<Image>(node("Image", g))), ("rarityImage", add<Image>(node("Rarity", g))),
				("locked", node("Locked", g)), ("price", price), ("priceText", add<Text>(node("Text", price))), ("tutorialArrow", arrow),
				("cardTransform", g.AddComponent<RectTransform>()));
			add<HeroWeaponItemCardController>(g, ("tutorialArrow", arrow));
			g.SetActive(true);
			return c;
		}
		bool shown(HeroItemCardController c, string part) { return c.transform.Find(part).gameObject.activeSelf; }
		// Before unlockHero, a card shows no arrow. After it, a new card shows the arrow until a
		// paid purchase of item 408 for 150 is reported through GlobalCallbacksManager.
		Assert.False(shown(card(), "Arrow"));
		hero.unlockHero();
		var weapon = card();
		Assert.True(shown(weapon, "Arrow"));
		var shotgun = WeaponItemSettings.getSettings().getWeaponItem(408);
		hero.unlockItem(408);
		GlobalCallbacksManager.Instance.onHeroItemPurchased(408, "weapon", 150);
		Assert.False(shown(weapon, "Arrow"));
		hero.EquipItem(ItemType.WEAPON, shotgun);
		weapon.showItem(shotgun);
		Engine.Run(0.1f);
		Assert.False(shown(weapon, "Locked") || shown(weapon, "Price"));
		// With the shotgun equipped and shown, Locked and Price are hidden and the card sits at
		// anchored y = 15.
		Assert.Equal(15, weapon.GetComponent<RectTransform>().anchoredPosition.y);
	}
}
