/*
 * Runs a co-op mission scene built by hand through CoopTest. loadMission hosts a room with the
 * other player, and when level L loads, mission builds the game controller, spawn machine and
 * enemy. startMission finishes the handshake: the other side's loaded message, both unit
 * selections and two seconds for the machine. It stores the two player health counters in mine and
 * theirs. The tests feed in the other side's messages with from and read this side's with sent,
 * checking health bars, damage, aim, deaths, replays, restart and disconnect.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class CoopMissionTests : CoopTest
{
	/// <summary>
	/// Both fields are set by startMission: mine is the counter with authority and theirs is the
	/// one without.
	/// </summary>
	mPlayerHealthCounter mine, theirs;

	/// <summary>
	/// Builds a unit prefab under Prefabs whose health counter has maxHealth 100. link gives the
	/// health counter and the shooting manager their Inspector children.
	/// </summary>
	static GameObject unit(GameObject prefabs, int unitId)
	{
		GameObject u = new GameObject("Unit" + unitId);
		u.transform.SetParent(prefabs.transform);
		u.AddComponent<Animator>();
		set(u.AddComponent<mPlayerCharacter>(), "unitId", unitId);
		u.AddComponent<mUnitRecorder>();
		set(link(u.AddComponent<mPlayerHealthCounter>()), "maxHealth", 100);
		link(u.AddComponent<mAimedCooldownedShootingManager>());
		return u;
	}

	/// <summary>The co-op mission scene: game controller with its connection handler, cloning, money, UI and
	/// victory managers, the spawn machine, an enemy and the waiting panel.</summary>
	static void mission(int buildIndex)
	{
		// The build hook receives each loaded scene's build index, so only level L gets the
		// mission objects.
		if (buildIndex != L) return;
		GameObject prefabs = off("Prefabs");
		GameObject clone = new GameObject("Clone");
		clone.transform.SetParent(prefabs.transform);
		clone.AddComponent<Animator>();
		clone.AddComponent<mCloneController>();
		var (g, machine) = coopScene(new List<GameObject> { unit(prefabs, 0), unit(prefabs, 1) }, clone);
		// The disconnected dialog starts hidden so a test can see it appear when the other player
		// leaves.
		obj(g.GetComponent<mCoopGameController>(), "disconnectedDialog").SetActive(false);
		GameObject enemy = off("Enemy");
		set(link(enemy.AddComponent<mCoopEnemyHealthCounter>()), "maxHealth", 100);
		g.SetActive(true);
		machine.SetActive(true);
		enemy.SetActive(true);
	}

	/// <summary>Both scenes load, both players pick a unit and the cloning machine spawns them.</summary>
	void startMission()
	{
		loadMission(mission);
		// timeScale stays 0 until the other side reports its scene loaded, then returns to 1.
		Assert.Equal(0, Time.timeScale);
		from(loaded(false));
		Engine.Step(.02f);
		Assert.Equal(1, Time.timeScale);
		// This side picks unit 0 and the other side picks unit 1. No counters exist after one
		// second, and both exist after two.
		mGameController.instance.GameConnection.sendRunnableMessage(new mRunnableMessageUnitSelected(0, true), true);
		from(new mRunnableMessageUnitSelected(1, false));
		Engine.Run(1f);
		Assert.Empty(Object.FindObjectsOfType<mPlayerHealthCounter>());
		Engine.Run(1f);
		mine = Object.FindObjectsOfType<mPlayerHealthCounter>().Single(h => h.hasAuthority());
		theirs = Object.FindObjectsOfType<mPlayerHealthCounter>().Single(h => !h.hasAuthority());
	}

	[Fact]
	public void bothScenesLoadTheMachineClonesBothUnitsAndAHitIsSentOut()
	{
		startMission();
		Assert.Equal("Unit0(Clone)", mine.name);
		Assert.Equal("Unit1(Clone)", theirs.name);
		// After a 30 hit and two heals of .6, the local bar reads 0.71 and the last 'H' message
		// carries 71.
		mine.getHit(30);
		mine.heal(.6f);
		mine.heal(.6f);
		Engine.Run(.3f);
		Assert.Equal(.71f, bar(mine, "localPlayerHealthBar"), 3);
		Assert.Equal(71, sent(mine, 'H').Last().getNextShort());
	}

	[Fact]
	public void messagesFromTheOtherSideMoveHealthDamageTotalsAimAndDeath()
	{
		loadMission(mission);
		mCoopEnemyHealthCounter enemy = Object.FindObjectOfType<mCoopEnemyHealthCounter>();
		// Before the mission starts, an incoming 'D' of 50 leaves the enemy at full health.
		// Engine.Reset then starts the scene over.
		from(enemy, 'D', m => m.addUShorts(50));
		Assert.Equal(1f, bar(enemy, "enemyHealthBar"));
		Engine.Reset();
		startMission();
		enemy = Object.FindObjectOfType<mCoopEnemyHealthCounter>();
		// Two 'D' messages that both carry 30 leave the bar at 0.7, not 0.4, so the value is the
		// other side's running total. A local hit of 10 then gives 1 − 0.3 − 0.1 = 0.6, and this
		// side sends its own total of 10.
		from(enemy, 'D', m => m.addUShorts(30));
		from(enemy, 'D', m => m.addUShorts(30));
		Assert.Equal(.7f, bar(enemy, "enemyHealthBar"), 3);
		enemy.getHit(10);
		Assert.Equal(.6f, bar(enemy, "enemyHealthBar"), 3);
		Assert.Equal(10, sent(enemy, 'D').Single().getNextUShort());

		// An 'H' of 40 sets their bar to 0.4. A local getHit on their unit does not move it.
		from(theirs, 'H', m => m.addShorts(40));
		Assert.Equal(.4f, bar(theirs, "otherPlayerHealthBar"), 3);
		theirs.getHit(20);
		Assert.Equal(.4f, bar(theirs, "otherPlayerHealthBar"), 3);

		mAimedCooldownedShootingManager aim = theirs.GetComponent<mAimedCooldownedShootingManager>();
		// After a remote aim of 1, their aimingAngle reaches the range 0.9 to 1 within a second. A
		// local setAim sends its 0.9 out once.
		from(aim, 'A', m => m.addFloats(1f));
		Engine.Run(1f);
		Assert.InRange(theirs.GetComponent<Animator>().GetFloat("aimingAngle"), .9f, 1f);
		mine.GetComponent<mAimedCooldownedShootingManager>().setAim(.9f);
		Assert.Equal(.9f, sent(mine.GetComponent<mAimedCooldownedShootingManager>(), 'A').Single().getNextFloat());

		// Two empty remote 'D' messages mark their unit dead. Its recorder stops at once, and the
		// counter disables within two seconds.
		from(theirs, 'D');
		from(theirs, 'D');
		Assert.False(theirs.GetComponent<mUnitRecorder>().enabled);
		Engine.Run(2f);
		Assert.False(theirs.enabled);
	}

	[Fact]
	public void bothDeathsEndTheRoundAndTheRecordingsReplayOnClones()
	{
		startMission();
		// The step after the move records position (5, 6) for a clone to replay. Two fatal hits
		// send a single 'D' and a single recording.
		mine.transform.position = new Vector3(5, 6);
		Engine.Step(.02f);
		mine.getHit(200);
		mine.getHit(200);
		Engine.Run(.1f);
		Assert.Single(sent(mine, 'D'));
		Assert.Single(sent().OfType<mRunnableMessageUnitRecording>());
		Assert.Equal(L, scene());
		// The other side's recording puts its clone at (3, 4) at 0.5 seconds. After the next round
		// loads, the enemy's network id is 0, one clone is at (3, 4) by 0.6 seconds and both
		// clones exist by 2.6 seconds.
		mUnitMovementsRecord record = new mUnitMovementsRecord(1, 0f, Vector3.zero);
		record.addRecord(new mUnitPositionRecord(.5f, 3, 4));
		from(new mRunnableMessageUnitRecording(record, false));
		fadeIn();
		Assert.Equal(0, id(Object.FindObjectOfType<mCoopEnemyHealthCounter>()));
		from(loaded(false));
		Engine.Run(.6f);
		Assert.Equal(new Vector3(3, 4), Object.FindObjectOfType<mCloneController>().transform.position);
		Engine.Run(2f);
		Vector3[] clones = Object.FindObjectsOfType<mCloneController>().Select(c => c.transform.position).ToArray();
		Assert.Equal(2, clones.Length);
		Assert.Contains(new Vector3(3, 4), clones);
		Assert.Contains(new Vector3(5, 6), clones);
	}

	[Fact]
	public void restartAndDisconnectActAndLeavingClearsTheMissionState()
	{
		startMission();
		// restart sends a restart message. After a reset, receiving one clears hostRecordings, and
		// onCoopGameStarted fires once, a step after the fade.
		mCoopGameController.getInstance().restart();
		Assert.IsType<mCoopGameRestartedRunnableMessage>(sent().Last());
		Engine.Reset();
		startMission();
		mCloningManager.instance.addRecording(new mUnitMovementsRecord(0, 0, Vector3.zero), true);
		int started = 0;
		System.Action<int> count = i => started++;
		mCoopGameController.onCoopGameStarted += count;
		from(new mCoopGameRestartedRunnableMessage());
		fadeIn();
		Assert.Empty((List<mUnitMovementsRecord>)get(typeof(mCloningManager), "hostRecordings"));
		Engine.Step(.02f);
		Assert.Equal(1, started);
		mCoopGameController.onCoopGameStarted -= count;

		from(loaded(false));
		// When the other player leaves, the dialog appears. Money 5 and open options are set first
		// so the reset is visible: exit returns to the lobby, leaves the room, sets showPreview
		// and clears both.
		PhotonNetwork.hostLeave(other);
		Engine.Step(.02f);
		GameObject dialog = obj(mGameController.instance, "disconnectedDialog");
		Assert.True(dialog.activeSelf);
		set(mMoneyManager.instance, "money", 5);
		mUiManager.optionsDisplayed = true;
		dialog.AddComponent<mDisconnectedDialogManager>().exit();
		fadeIn();
		Assert.Equal(mLobbyNavigator.SCENE_INDEX, scene());
		Assert.False(PhotonNetwork.inRoom);
		Assert.True(mCoopGameController.showPreview);
		Assert.Equal(0, mMoneyManager.instance.getMoney());
		Assert.False(mUiManager.optionsDisplayed);
	}
}
