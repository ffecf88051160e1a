/*
 * Builds a two-unit co-op mission in code when its scene loads, then drives the units' weapons,
 * health bars and a recorded clone through simulated time and checks the results. mission is
 * handed to loadMission as a per-scene hook and fills the prefabs only for build index L. start
 * loads the mission, starts cloning and runs two seconds, so both tests begin from the same
 * spawned state. mine picks the one copy of a component that has authority, which the tests treat
 * as this player's unit, while the other copy stands for the ally.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class CoopUnitPartsTests : CoopTest
{

	/// <summary>
	/// Creates a named child under parent; healthBar makes the bar parts inactive so the second
	/// test can check which ones get switched on.
	/// </summary>
	static GameObject child(GameObject parent, string name, bool active = true)
	{
		GameObject g = new GameObject(name);
		g.SetActive(active);
		g.transform.SetParent(parent.transform);
		return g;
	}

	/// <summary>
	/// Adds a bar of type T on its own child of unit, stores two inactive children into the bar's
	/// fields named by part and back, and returns it as HealthBar so either bar kind fits the
	/// counter's fields.
	/// </summary>
	static HealthBar healthBar<T>(GameObject unit, string part, string back) where T : HealthBar
	{
		T bar = child(unit, typeof(T).Name).AddComponent<T>();
		set(bar, part, child(bar.gameObject, part, false));
		set(bar, back, child(bar.gameObject, back, false));
		return bar;
	}

	/// <summary>The co-op mission: unit 0 shoots charged, unit 1 is a sniper; both carry the local and ally bars.
	/// The clone is a juggernaut clone with a rotator.</summary>
	static void mission(int buildIndex)
	{
		if (buildIndex != L) return;
		GameObject prefabs = off("Prefabs");
		GameObject bullet = child(prefabs, "Bullet");
		bullet.AddComponent<Rigidbody2D>().gravityScale = 0;
		bullet.AddComponent<BoxCollider2D>().isTrigger = true;
		SniperBulletController b = bullet.AddComponent<SniperBulletController>();
		set(b, "damage", 10f); set(b, "speed", 10f); set(b, "maxDistance", 100f); set(b, "damageIncreasePerHit", .5f);
		List<GameObject> units = new List<GameObject>();
		for (int i = 0; i < 2; i++)
		{
			GameObject u = child(prefabs, "Unit" + i);
			u.AddComponent<Animator>();
			set(u.AddComponent<mPlayerCharacter>(), "unitId", i);
			u.AddComponent<mUnitRecorder>();
			mPlayerHealthCounter h = u.AddComponent<mPlayerHealthCounter>();
			set(h, "maxHealth", 100);
			set(h, "localPlayerHealthBar", healthBar<mLocalPlayerHealthbar>(u, "healthTriangle", "backgroundTriangle"));
			set(h, "otherPlayerHealthBar", healthBar<mAllyPlayerHealthbar>(u, "healthCircle", "backgroundCircle"));
			// Unit 0 gets the charged gun and unit 1 the sniper gun; both share the bullet prefab
			// with damage 10 and damageIncreasePerHit .5.
			mNetworkBehaviour gun = i == 0 ? u.AddComponent<mChargedShootingManager>() : u.AddComponent<SniperUnitShootingController>();
			set(link(gun), "bulletPrefab", b);
			// Only the sniper gets a .5 s cooldown, which the first test's .4 s and .6 s gaps
			// between shots are measured against.
			if (i == 1) set(gun, "cooldownTime", .5f);
			units.Add(u);
		}
		GameObject clone = child(prefabs, "Clone");
		clone.AddComponent<Animator>();
		clone.AddComponent<mUnitRotator>();
		link(clone.AddComponent<mJuggernautCloneController>());
		// Both returned objects are switched on only after the unit control and its cooldown are
		// attached below.
		var (g, machine) = coopScene(units, clone);
		mUnitControl control = link(child(g, "UnitControl").AddComponent<mUnitControl>());
		set(control, "cooldown", link(child(g, "Cooldown").AddComponent<mButtonCooldownController>()));
		set(g.GetComponent<mUiManager>(), "unitControl", control);
		g.SetActive(true);
		machine.SetActive(true);
	}

	/// <summary>Both scenes load and the machine clones this player's charged unit and the other's sniper.</summary>
	void start()
	{
		loadMission(mission);
		from(loaded(false));
		mSpawnMachineManager.instance.startCloning(0, 1, 0);
		Engine.Run(2f);
	}

	/// <summary>
	/// Single throws when no copy or more than one copy of T has authority.
	/// </summary>
	static T mine<T>() where T : mNetworkBehaviour { return Object.FindObjectsOfType<T>().Single(c => c.hasAuthority()); }

	[Fact]
	public void aChargedShotDrainsAndRechargesAndSniperShotsCoolDownAndGrowWithHits()
	{
		start();
		mChargedShootingManager charged = mine<mChargedShootingManager>();
		Image level = (Image)get(mUiManager.instance.getUnitControl(), "chargeBar");
		// Three performShoot calls half a second apart fire three bullets and leave the charge bar
		// at .5 after 1.5 s.
		charged.discharge();
		charged.shoot(true);
		for (int i = 0; i < 3; i++) { Engine.Run(.5f); charged.performShoot(); }
		Assert.Equal(.5f, level.fillAmount, 2);
		Assert.Equal(3, Object.FindObjectsOfType<SniperBulletController>().Length);
		Engine.Run(1.6f);
		Assert.Equal(0, level.fillAmount);
		Assert.False(charged.GetComponent<Animator>().GetBool("shooting"));
		Assert.Equal(0, sent(charged, 'S').Last().getNextShort());
		// charge refills the emptied bar to .5 within 2.5 s.
		charged.charge();
		Engine.Run(2.5f);
		Assert.Equal(.5f, level.fillAmount, 2);

		// One step after spawning lets the sniper exist as the authority copy that mine finds.
		mGameController.instance.spawnUnit(1, true);
		Engine.Step(.02f);
		SniperUnitShootingController sniper = mine<SniperUnitShootingController>();
		GameObject enemy = off("Enemy");
		// The enemy sits 3 units right of the sniper; with maxHealth 100 each damage point is .01
		// of its bar.
		enemy.transform.position = sniper.transform.position + new Vector3(3, 0);
		enemy.AddComponent<BoxCollider2D>();
		mCoopEnemyHealthCounter health = link(enemy.AddComponent<mCoopEnemyHealthCounter>());
		set(health, "maxHealth", 100);
		enemy.SetActive(true);
		Engine.Step(.02f);
		sniper.shoot(true);
		Assert.False(((Button)get(get(mUiManager.instance.getUnitControl(), "cooldown"), "button")).interactable);
		Engine.Run(.4f);
		// At .4 s the first bullet, moving 10 units per second, has covered the 3 units, so the
		// bar shows one 10-damage hit: 1 - 10/100 = .9.
		sniper.shoot(true);
		Assert.Equal(.9f, bar(health, "enemyHealthBar"), 3);
		sniper.stopShootIfNotShooting();
		Assert.False(sniper.GetComponent<Animator>().GetBool("shooting"));
		// The next shot comes .6 s after the first, past the .5 s cooldown; the bar then reads
		// .75, 25 taken in all, matching a second hit of 15, the base 10 grown by half.
		Engine.Run(.2f);
		sniper.shoot(true);
		Engine.Run(.4f);
		Assert.Equal(.75f, bar(health, "enemyHealthBar"), 3);
	}

	[Fact]
	public void aHitAndARefreshScaleTheLocalAndAllyBarsAndARecordingTurnsJumpsAndAimsAClone()
	{
		start();
		mPlayerHealthCounter me = mine<mPlayerHealthCounter>();
		mPlayerHealthCounter ally = Object.FindObjectsOfType<mPlayerHealthCounter>().Single(h => !h.hasAuthority());
		GameObject triangle = obj(get(me, "localPlayerHealthBar"), "healthTriangle"), circle = obj(get(ally, "otherPlayerHealthBar"), "healthCircle");
		Assert.True(triangle.activeSelf && obj(get(me, "localPlayerHealthBar"), "backgroundTriangle").activeSelf);
		Assert.False(obj(get(me, "otherPlayerHealthBar"), "healthCircle").activeSelf);
		Assert.True(circle.activeSelf);
		Assert.False(obj(get(ally, "localPlayerHealthBar"), "healthTriangle").activeSelf);
		// With maxHealth 100 a 30-point hit leaves 70, so the triangle's y scale becomes .7 while
		// x stays 1.
		me.getHit(30);
		Assert.Equal(new Vector3(1, .7f, 0), triangle.transform.localScale);
		// The ally's 'H' message carries 40 and the circle becomes .4 on both axes, so the value
		// is read as health left: damage of 40 would have given .6.
		from(ally, 'H', m => m.addShorts(40));
		Assert.Equal(new Vector3(.4f, .4f, 0), circle.transform.localScale);

		// The recording turns the unit left and starts a jump at .1 s and sets the gun to 30
		// degrees at .2 s; the .5 s run after the reload covers all three.
		mUnitMovementsRecord record = new mUnitMovementsRecord(1, 0f, new Vector3(1, 2));
		record.addRecord(new mUnitRotatorRecord(.1f, false));
		record.addRecord(new mUnitBoolAnimationRecord(.1f, mUnitBoolAnimationRecord.JUMPING, true));
		record.addRecord(new mJuggernautGunRotationRecord(.2f, 30));
		from(new mRunnableMessageUnitRecording(record, false));
		SceneManager.LoadScene(L);
		Engine.Step(.02f);
		from(loaded(false));
		Engine.Run(.5f);
		mJuggernautCloneController clone = Object.FindObjectOfType<mJuggernautCloneController>();
		Assert.False(clone.getRotator().isFacingRight());
		// Facing left shows as a 180 degree y rotation.
		Assert.Equal(180, clone.transform.localEulerAngles.y, 3);
		Assert.True(clone.GetComponent<Animator>().GetBool("jumping"));
		Assert.Equal(30, obj(clone, "juggernautGun").transform.localEulerAngles.z, 3);
	}
}
