/*
 * Tests the two-player skirmish mode: matchmaking in the lobby panel and, in the mission scene,
 * base-slot spawning, per-side machine setup, health syncing and the win. panel builds the lobby
 * panel. skirmish builds a hosted mission scene and stores its game controller, machine picker and
 * base slot in fields, which the later tests use. Outgoing messages are read with sent and
 * incoming ones delivered with from, each keyed by a char code.
 */
using System.Collections.Generic;
using System.Linq;
using ExitGames.Client.Photon;
using UnityEngine;
using Xunit;

public class SkirmishTests : CoopTest
{
	/// <summary>
	/// Set by skirmish for the tests that run in the mission scene.
	/// </summary>
	MultiplayerGameController game;
	MultiplayerMachinePicker picker;
	BaseSlot slot;

	/// <summary>
	/// Opens the lobby and adds a Skirmish object under its navigator, holding a SkirmishPanel with
	/// its own Animator.
	/// </summary>
	SkirmishPanel panel()
	{
		lobby();
		GameObject g = off("Skirmish", nav.gameObject);
		SkirmishPanel p = g.AddComponent<SkirmishPanel>();
		set(p, "animator", g.AddComponent<Animator>());
		return link(p);
	}

	/// <summary>
	/// Builds one side's machine under parent: a CustomMachine, a player health counter with
	/// maxHealth 100, and a Soldier child with an enemy marker, whose layer shows which side it
	/// belongs to.
	/// </summary>
	static MultiplayerPlayerHealthCounter machine(GameObject parent)
	{
		GameObject m = new GameObject("Machine");
		m.transform.SetParent(parent.transform);
		link(m.AddComponent<CustomMachine>());
		MultiplayerPlayerHealthCounter h = link(m.AddComponent<MultiplayerPlayerHealthCounter>());
		set(h, "maxHealth", 100);
		GameObject soldier = new GameObject("Soldier");
		soldier.transform.SetParent(m.transform);
		link(soldier.AddComponent<MultiplayerEnemyMarker>());
		return h;
	}

	/// <summary>The skirmish mission scene, hosted with another player: both machines under their picker, then connection
	/// handler, game controller, victory conditions and a base slot at x 10 (bounds -2..3) whose prefab is a turret.</summary>
	void skirmish()
	{
		hostWithOther(37);
		GameObject machines = off("Machines");
		picker = machines.AddComponent<MultiplayerMachinePicker>();
		set(picker, "leftMachine", machine(machines).GetComponent<CustomMachine>());
		set(picker, "rightMachine", machine(machines).GetComponent<CustomMachine>());
		GameObject prefabs = off("Prefabs");
		// The turret prefab gets an enemy marker, an object health counter with maxHealth 100, and
		// BaseMovement, which is what the spawn and clamp checks find.
		GameObject turret = new GameObject("Turret");
		turret.transform.SetParent(prefabs.transform);
		link(turret.AddComponent<MultiplayerEnemyMarker>());
		set(link(turret.AddComponent<MultiplayerObjectHealthCounter>()), "maxHealth", 100);
		turret.AddComponent<BaseMovement>();
		GameObject g = off("Game");
		g.AddComponent<mCoopGameConnectionHandler>();
		// equipmentSlotPrefabs holds only null, so a spawn from an equipment slot yields nothing
		// unless a test replaces the list.
		game = link(g.AddComponent<MultiplayerGameController>());
		set(game, "slotPrefabs", new List<GameObject> { turret });
		set(game, "equipmentSlotPrefabs", new List<GameObject> { null });
		obj(game, "wonPanel").SetActive(false);
		g.AddComponent<MultiplayerVictoryConditions>();
		slot = new GameObject("Slot").AddComponent<BaseSlot>();
		slot.transform.SetParent(g.transform);
		slot.transform.position = new Vector3(10, 0);
		set(slot, "minX", -2f);
		set(slot, "maxX", 3f);
		// Both roots are enabled only after every field is set, and one step then runs their
		// start-up.
		machines.SetActive(true);
		g.SetActive(true);
		Engine.Step(.02f);
	}

	[Fact]
	public void skirmishPanelMatchesARandomPlayerCountsDownAndTheHostStartsTheMission()
	{
		SkirmishPanel p = panel();
		p.ShowSkirmish();
		Engine.Step(.02f);
		// The stage reads 2 right after showing, 3 once a room for level 37 exists, and 5 when
		// another player joins. Five seconds later the host moves into scene 37.
		Assert.Equal(2, stage(p));
		Engine.Run(.5f);
		Assert.Equal(3, stage(p));
		Assert.Equal(37, PhotonNetwork.room.CustomProperties["level"]);
		other = PhotonNetwork.hostJoin("Eve");
		Engine.Run(.2f);
		Assert.Equal(5, stage(p));
		Assert.Equal("Eve", text(p, "otherPlayerName"));
		Engine.Run(5f);
		fadeIn();
		Assert.Equal(37, scene());
	}

	[Fact]
	public void aJoiningPlayerCountsDownButLeavesTheStartToTheHost()
	{
		SkirmishPanel p = panel();
		// Here the other player hosts the level-37 room first, so this side joins. Its countdown
		// still reaches stage 5, but no scene transition starts.
		other = PhotonNetwork.hostCreateRoom("s", new Hashtable { { "level", 37 } }, "Eve");
		p.ShowSkirmish();
		Engine.Run(.7f);
		Assert.Equal(5, stage(p));
		Engine.Run(5f);
		Assert.Null(Object.FindObjectOfType<mSceneTransitionAnimationController>());
	}

	[Fact]
	public void baseSlotsSpawnWithinTheirBoundsAndMachinesArePickedAndMarkedPerSide()
	{
		skirmish();
		// Spawns once for each side, then once from an equipment slot. The last yields nothing, so
		// two objects remain.
		slot.SpawnObject(true);
		slot.SpawnObject(false);
		set(slot, "equipmentSlot", true);
		slot.SpawnObject(true);
		BaseMovement[] spawned = Object.FindObjectsOfType<BaseMovement>();
		Assert.Equal(2, spawned.Length);
		foreach (BaseMovement s in spawned)
		{
			Assert.Equal(new Vector3(10, 0), s.transform.position);
			Assert.Equal(game.transform, s.transform.parent);
			// An object moved to x 20 is clamped on the next step to 13, the slot's x of 10 plus
			// maxX 3.
			s.transform.position = new Vector3(20, 0);
			Engine.Step(0.02f);
			Assert.Equal(13f, s.transform.position.x);
			s.transform.position = new Vector3(10, 0);
			// The object this side owns stays on layer 0, and the other side's is put on layer 11;
			// exactly one is remote.
			bool local = s.GetComponent<MultiplayerObjectHealthCounter>().hasAuthority();
			Assert.Equal(local ? 0 : 11, s.gameObject.layer);
		}
		Assert.Single(spawned, s => s.gameObject.layer == 11);

		CustomMachine left = (CustomMachine)get(picker, "leftMachine"), right = (CustomMachine)get(picker, "rightMachine");
		// The left machine is this side's, on layer 9. The right one is the enemy: red health bar,
		// soldier on layer 11, enemy health bar shown instead of the local one, and no authority.
		Assert.Equal(9, left.gameObject.layer);
		Assert.Equal(Color.red, right.healthBar.color);
		Assert.Equal(11, right.transform.Find("Soldier").gameObject.layer);
		Assert.Equal(0, left.transform.Find("Soldier").gameObject.layer);
		Assert.True(obj(right.GetComponent<MultiplayerPlayerHealthCounter>(), "enemyPlayerHealthBar").activeSelf);
		Assert.False(obj(right.GetComponent<MultiplayerPlayerHealthCounter>(), "localPlayerHealthBar").activeSelf);
		Assert.False(right.GetComponent<MultiplayerPlayerHealthCounter>().hasAuthority());
	}

	[Fact]
	public void anEquipmentSlotsLandmineGetsItsUnitsLevelDamage()
	{
		skirmish();
		// Unit 200's stored level is set to 3, and at that level a landmine spawned from an
		// equipment slot must carry damage 52.
		PersistedValue.getPersistedValue("jntlvl200", 1, true).setValue(3);
		GameObject mine = off("Landmine", off("Equipment"));
		mine.SetActive(true);
		set(mine.AddComponent<Character>(), "unitId", 200);
		mine.AddComponent<LandmineExplosionController>();
		set(game, "equipmentSlotPrefabs", new List<GameObject> { mine });
		set(slot, "equipmentSlot", true);
		slot.SpawnObject(true);
		Assert.Equal(52f, (float)get(Object.FindObjectOfType<LandmineExplosionController>(), "damage"));
	}

	[Fact]
	public void objectAndPlayerHealthStayInStepAndDestroyingTheEnemyMachineWinsOnce()
	{
		skirmish();
		slot.SpawnObject(true);
		Engine.Step(.02f);
		MultiplayerObjectHealthCounter turret = Object.FindObjectOfType<MultiplayerObjectHealthCounter>();
		// The turret's outgoing message holds 30, the hit it took. After an incoming 50, its enemy
		// health bar reads 0.2.
		turret.getHit(30);
		Assert.Equal(30, sent(turret, '\0').Single().getNextUShort());
		from(turret, '\0', m => m.addUShorts(50));
		Assert.Equal(.2f, bar(turret, "enemyHealthBar"), 3);

		MultiplayerPlayerHealthCounter mine = ((CustomMachine)get(picker, "leftMachine")).GetComponent<MultiplayerPlayerHealthCounter>();
		MultiplayerPlayerHealthCounter enemy = ((CustomMachine)get(picker, "rightMachine")).GetComponent<MultiplayerPlayerHealthCounter>();
		// A player's counter sends its remaining health, 60 after a hit of 40, within 0.3 s. The
		// enemy's counter has no authority, so hitting it sends nothing, and its bar follows the
		// incoming 25, which is 25/100.
		mine.getHit(40);
		Engine.Run(.3f);
		Assert.Equal(60, sent(mine, '\0').Last().getNextShort());
		enemy.getHit(40);
		Assert.Empty(sent(enemy, '\0'));
		from(enemy, '\0', m => m.addShorts(25));
		Assert.Equal(.25f, bar(enemy, "enemyPlayerHealthBar"), 3);

		// Losing all local health does not set alreadyWon; the enemy's code-1 message does. The
		// won panel appears between 1.4 and 1.6 s later, and a second code-1 message does not show
		// it again.
		mine.getHit(60);
		Assert.False((bool)get(game, "alreadyWon"));
		GameObject won = obj(game, "wonPanel");
		from(enemy, '\u0001');
		Assert.True((bool)get(game, "alreadyWon"));
		Engine.Run(1.4f);
		Assert.False(won.activeSelf);
		Engine.Run(.2f);
		Assert.True(won.activeSelf);
		won.SetActive(false);
		from(enemy, '\u0001');
		Engine.Run(2f);
		Assert.False(won.activeSelf);

		// A fresh BaseLevelSetting gives 200 coins per turn, and 150 and 450 for attacker indices
		// 0 and 3.
		BaseLevelSetting levels = ScriptableObject.CreateInstance<BaseLevelSetting>();
		Assert.Equal(200, levels.getcoinsPerTurn());
		Assert.Equal(new[] { 150, 450 }, new[] { levels.getcoinsPerTurnAttacker(0), levels.getcoinsPerTurnAttacker(3) });
	}
}
