/*
 * Drives game systems through the test engine and checks what they visibly do: play-time counting
 * and star totals in user progress, the coin-priced multiplayer unlock, anti-cheat bans and their
 * thresholds, A/B group assignment, and the android energy meter. Each test builds only the
 * objects it needs, injects private fields with set, and advances time with Engine.Run or
 * Engine.Step so timers and per-frame code get to fire. Ban checks go through the bans helper,
 * which clears MainMenuNavigator.banned around each cheat so one check cannot leak into the next.
 * Tests that change static hooks or flags put them back at the end.
 */
using System.Collections.Generic;
using System.Reflection;
using PlayFab;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class ProgressAnticheatingAbTestingAndEnergyTests : GameTest
{
	/// <summary>
	/// Shorthand for the global callbacks singleton, through which these tests fire game events
	/// such as a shop upgrade, a unit selection or a coop start.
	/// </summary>
	static GlobalCallbacksManager callbacks { get { return Singleton<GlobalCallbacksManager>.Instance; } }

	[Fact]
	public void userProgressCountsTimeAndClearsNoticesWhenAGameStarts()
	{
		mUserProgressManager progress = Singleton<mUserProgressManager>.Instance;
		progress.init();
		// Runs 179 seconds in half-second steps. The asserts fix play time to 90-second units: 179
		// s reads 90, and the 180th second adds the second unit, giving 180.
		Engine.Run(179f, 0.5f);
		Assert.Equal(90, progress.getTimePlayed());
		Engine.Run(1f, 0.5f);
		Assert.Equal(180, progress.getTimePlayed());

		// A pending notice must be cleared both when a GameController comes up and when a coop
		// game starts; each case is checked with one notice in the list.
		progress.addCurrentLevelProgress(new UserProgress(null, "'Hero' unit unlocked!"));
		Assert.Single(progress.getCurrentLevelProgress());
		// Empties the static movement records before a GameController is created, so none left by
		// another test are seen by it.
		GameController.movementRecords.Clear();
		create<GameController>("Main Camera");
		Engine.Step(0.02f);
		Assert.Empty(progress.getCurrentLevelProgress());
		progress.addCurrentLevelProgress(new UserProgress(null, "notice"));
		callbacks.coopGameStarted(22, true);
		Assert.Empty(progress.getCurrentLevelProgress());
	}

	[Fact]
	public void starTotalAddsCoopAndSinglePlayerStars()
	{
		// The first coop level, completed with its three-star clone count, is expected to add
		// exactly 3 stars to the single-player total.
		CoopLevel level = mCoopLevelsSettings.getSettings().getLevels()[0];
		mCoopLevelsProgressManager.trackLevelCompleted(level.level.buildIndex, level.level.threeStarsCloneCount);
		// Level 6 with 1000 must earn at least one single-player star, so the sum check below does
		// not pass trivially on zero.
		LevelsProgressManager.trackLevelCompleted(6, 1000);
		Assert.True(LevelsProgressManager.getAllStarsAchieved() > 0);
		Assert.Equal(3 + LevelsProgressManager.getAllStarsAchieved(), Singleton<mUserProgressManager>.Instance.getStarsAchievedCount());
	}

	/// <summary>
	/// Builds a main menu whose multiplayerLockedPanel is a fresh object carrying the locked-panel
	/// controller, with new Text objects for its unlock and price labels. Ads are switched off
	/// first, and one 0.02 s step lets the components start. The unlock label is returned so
	/// callers can read the message it shows.
	/// </summary>
	mMultiplayerLockedPanelController lockedPanel(out Text unlockText)
	{
		AdsManager.Instance.setAdsOn(false);
		MainMenuNavigator menu = create<MainMenuNavigator>("MainMenu");
		GameObject panel = new GameObject("MultiplayerLocked");
		set(menu, "multiplayerLockedPanel", panel);
		mMultiplayerLockedPanelController locked = panel.AddComponent<mMultiplayerLockedPanelController>();
		unlockText = new GameObject("UnlockText").AddComponent<Text>();
		set(locked, "unlockText", unlockText);
		set(locked, "priceText", new GameObject("PriceText").AddComponent<Text>());
		Engine.Step(0.02f);
		return locked;
	}

	[Fact]
	public void multiplayerLockedPanelUnlocksForCoinsSavesAndAnnounces()
	{
		// Counts calls to the static unlock hook, so the test can show it fires once on unlock and
		// not again when the flag is cleared.
		int announced = 0;
		mUserProgressManager.onMultiplayerUnlocked = () => announced++;
		CurrencyManager.AddMoney(70);
		mMultiplayerLockedPanelController locked = lockedPanel(out Text unlockText);

		locked.unlock();

		// 70 coins before the unlock and 20 after means the unlock costs 50.
		Assert.Equal(20, CurrencyManager.GetCurrentMoney());
		Assert.Equal(1, announced);
		Assert.True(PersistedValue.getPersistedValue("odemknuljsemmulti", 0, true).getBool());
		Assert.False(locked.gameObject.activeSelf);
		Engine.Step(0.02f);
		// Ending the transition animation lets the pending scene load finish; the lobby scene
		// index is expected.
		Object.FindObjectOfType<mSceneTransitionAnimationController>().animationEnded();
		Assert.Equal(mLobbyNavigator.SCENE_INDEX, SceneManager.GetActiveScene().buildIndex);
		// Clearing the unlock directly writes false to the persisted flag but does not fire the
		// hook, so the count stays 1.
		Singleton<mUserProgressManager>.Instance.setMultiplayerUnlocked(false);
		Assert.Equal(1, announced);
		Assert.False(PersistedValue.getPersistedValue("odemknuljsemmulti", 0, true).getBool());
		// The static hook is reset so it does not outlive this test.
		mUserProgressManager.onMultiplayerUnlocked = null;
	}

	[Fact]
	public void tamperedCoinsReadZeroAndTheLockedPanelStaysLocked()
	{
		CurrencyManager.AddMoney(70);
		// Writes a coin value straight into PlayerPrefs, around the PersistedProInt wrapper. The
		// balance is then expected to read 0, so the 50-coin price cannot be met, the panel shows
		// its message and stays active.
		PlayerPrefs.SetInt(PersistedProInt.SAVE_PREFIX + "kojnz", 5000);
		mMultiplayerLockedPanelController locked = lockedPanel(out Text unlockText);

		locked.unlock();

		Assert.Equal("not enough coins", unlockText.text);
		Assert.Equal(0, CurrencyManager.GetCurrentMoney());
		Assert.False(PersistedValue.getPersistedValue("odemknuljsemmulti", 0, true).getBool());
		Assert.True(locked.gameObject.activeSelf);
	}

	[Fact]
	public void banLeavesTheRoomGoesToSceneZeroTellsTheServerAndClearsSaves()
	{
		// Logs in, connects, and joins a coop room that another player hosts on level 22, so the
		// ban has a room, a connection and a server account to act on.
		PlayfabManager playfab = Singleton<PlayfabManager>.Instance;
		playfab.loginWithDevice("device-1", (ok, code) => { });
		ConnectionController connection = ConnectionController.getInstance();
		connection.connect(() => { });
		Engine.Run(0.1f);
		PhotonNetwork.hostCreateRoom("coop", new ExitGames.Client.Photon.Hashtable { { "level", 22 } }, "Other");
		connection.findRandomCoopMatch(22, r => { });
		Engine.Run(0.1f);
		Assert.True(PhotonNetwork.inRoom);
		SceneManager.LoadScene(22);
		CurrencyManager.AddMoney(300);
		Singleton<AnticheatingManager>.Instance.initialise();

		// An upgrade whose second argument, 10, is below the 20 that banRulesForShopAndSkirmish
		// shows as the lowest accepted value, so this call bans.
		callbacks.onUnitUpgradedShop(3, 10, 2);

		Assert.True(MainMenuNavigator.banned);
		Assert.False(PhotonNetwork.inRoom);
		// The ban deletes the stored coin key and leaves the room at once, while the disconnect
		// only shows after more engine time.
		Assert.False(PlayerPrefs.HasKey(PersistedProInt.SAVE_PREFIX + "kojnz"));
		Engine.Run(0.1f);
		Assert.False(PhotonNetwork.connected);
		Assert.True(PlayFabServer.account(playfab.getPlayfabId()).banned);
		// Once the transition ends, the player is on scene 0. The static flag is then cleared so
		// later tests start unbanned.
		Object.FindObjectOfType<mSceneTransitionAnimationController>().animationEnded();
		Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
		MainMenuNavigator.banned = false;
	}

	/// <summary>
	/// Runs one cheat with the static ban flag cleared before and after it, and returns whether
	/// that cheat alone set the flag.
	/// </summary>
	static bool bans(System.Action cheat)
	{
		MainMenuNavigator.banned = false;
		cheat();
		bool banned = MainMenuNavigator.banned;
		MainMenuNavigator.banned = false;
		return banned;
	}

	[Fact]
	public void banRulesForShopAndSkirmish()
	{
		Singleton<AnticheatingManager>.Instance.initialise();
		// With the first and third arguments held at 3 and 2, a second argument of 20 passes and
		// 19 bans.
		Assert.False(bans(() => callbacks.onUnitUpgradedShop(3, 20, 2)));
		Assert.True(bans(() => callbacks.onUnitUpgradedShop(3, 19, 2)));
		// Units 10, 12, 13 and 16 ban when selected with 2 but not with 1; unit 11 with 2 does not
		// ban.
		foreach (int unit in new[] { 10, 12, 13, 16 })
		{
			Assert.True(bans(() => callbacks.onMultiplayerUnitSelected(unit, 2)));
			Assert.False(bans(() => callbacks.onMultiplayerUnitSelected(unit, 1)));
		}
		Assert.False(bans(() => callbacks.onMultiplayerUnitSelected(11, 2)));

		// A skirmish mission may start with 1000 starting money, while 1001 bans. clearState is
		// called after each change to startingMoney and before the check.
		mMoneyManager money = new GameObject("Money").AddComponent<mMoneyManager>();
		set(money, "startingMoney", 1000);
		mMoneyManager.clearState();
		Assert.False(bans(() => callbacks.onSkirmishMissionAwake(true, false)));
		set(money, "startingMoney", 1001);
		mMoneyManager.clearState();
		Assert.True(bans(() => callbacks.onSkirmishMissionAwake(true, false)));
	}

	[Fact]
	public void unusualCoinsOrDnaAfterLoginBan()
	{
		Singleton<AnticheatingManager>.Instance.initialise();
		// The limits are inclusive on the passing side: 999999 coins pass and one more coin,
		// 1000000, bans on login. For the value stored under dnaaq, 9999999 passes and 10000000
		// bans. Each login is followed by 0.1 s so the post-login check runs.
		CurrencyManager.AddMoney(999999);
		PlayfabManager playfab = Singleton<PlayfabManager>.Instance;
		Assert.False(bans(() => { playfab.loginWithDevice("d", (ok, c) => { }); Engine.Run(0.1f); }));
		CurrencyManager.AddMoney(1);
		Assert.True(bans(() => { playfab.loginWithDevice("d", (ok, c) => { }); Engine.Run(0.1f); }));
		PersistedProInt.getPersistedInt("dnaaq", 0).setValue(9999999);
		Assert.False(bans(() => { playfab.loginWithDevice("e", (ok, c) => { }); Engine.Run(0.1f); }));
		PersistedProInt.getPersistedInt("dnaaq", 0).setValue(10000000);
		Assert.True(bans(() => { playfab.loginWithDevice("e", (ok, c) => { }); Engine.Run(0.1f); }));
	}

	[Fact]
	public void levelNineUnitsBanTenSecondsAfterStartOnlyWithLittlePlayTimeAndNoPurchase()
	{
		int unit = UnitsSettings.getSettings().getUnits()[0].unit.UnitId;
		// Three cases: 0 with a purchase recorded, 72090 without one, and 72000 without one; only
		// the last must ban. Each case starts from Engine.Reset and initialises the manager again,
		// so its timer restarts from zero.
		foreach (int played in new[] { 0, 72090, 72000 })
		{
			Engine.Reset();
			// Sets the first unit's stored level to 9.
			PersistedValue.getPersistedValue("jntlvl" + unit, 1, true).setValue(9);
			PersistedValue.getPersistedValue("timePlayed", 0, true).setValue(played);
			Singleton<IAPManager>.Instance.IAP_HAS_SPENT.setBool(played == 0);
			Singleton<AnticheatingManager>.Instance.initialise();
			// Nothing bans in the first 9.5 s. The next 0.6 s crosses the 10 s mark and bans only
			// in the 72000 case.
			Assert.False(bans(() => Engine.Run(9.5f, 0.5f)));
			Assert.Equal(played == 72000, bans(() => Engine.Run(0.6f, 0.5f)));
		}
	}

	[Fact]
	public void abGroupIsAssignedOnceKeptAndSentToAnalyticsEachStart()
	{
		List<string> log = new List<string>();
		Debug.onLog += log.Add;
		try
		{
			// A first start with nothing stored assigns HARD, and getTestingValue reports true.
			Singleton<ABTestingManager>.Instance.initialise();
			Engine.Step(0.02f);
			Assert.True(Singleton<ABTestingManager>.Instance.getTestingValue());
			Assert.Equal("HARD", PlayerPrefs.GetString("abt45st"));
			// Each stored value is tested on a new manager: EASY is kept, while MEDIUM and the
			// empty string are replaced by HARD.
			foreach (string stored in new[] { "EASY", "MEDIUM", "" })
			{
				PlayerPrefs.SetString("abt45st", stored);
				// Destroying the singleton's object and stepping once lets the next Instance
				// access create a new manager, which reads the stored group again.
				Object.Destroy(Singleton<ABTestingManager>.Instance.gameObject);
				Engine.Step(0.02f);
				Singleton<ABTestingManager>.Instance.initialise();
				Engine.Step(0.02f);
				Assert.Equal(stored == "EASY" ? "EASY" : "HARD", PlayerPrefs.GetString("abt45st"));
			}
			// One analytics line per start, four in all. 29 is the length of the "Analytics
			// testing dimension: " prefix, so Substring leaves just the group.
			Assert.Equal(new[] { "HARD", "EASY", "HARD", "HARD" }, log.FindAll(l => l.StartsWith("Analytics testing dimension: ")).ConvertAll(l => l.Substring(29)));
		}
		finally
		{
			// Removed in finally so a failing assert does not leave the log handler attached.
			Debug.onLog -= log.Add;
		}
	}

	[Fact]
	public void energyDrainsStopsShootingRechargesAndScalesTheBar()
	{
		// Wires a friendly android's energy controller to its gun, a bar, and a Fill child whose y
		// scale starts at 0.8.
		GameObject unit = new GameObject("Android");
		unit.AddComponent<Animator>();
		SoldierShooting gun = unit.AddComponent<SoldierShooting>();
		GameObject bar = new GameObject("EnergyBar");
		GameObject fill = new GameObject("Fill");
		fill.transform.SetParent(bar.transform);
		fill.transform.localScale = new Vector3(1f, 0.8f, 1f);
		AndroidEnergyController energy = unit.AddComponent<AndroidEnergyController>();
		energy.mgr = gun;
		energy.parentScaleTarget = bar;
		energy.scaleTarget = fill;
		Engine.Step(0.02f);

		// While shooting, energy drains: after 1.5 s the bar is at half width and the fill's x
		// scale is 2, the inverse of its parent's, so 0.5 × 2 keeps the fill at its world width.
		gun.shoot(true);
		energy.discharge();
		Engine.Run(1.5f);
		Assert.True(gun.shooting);
		Assert.Equal(0.5f, bar.transform.localScale.x, 2);
		Assert.Equal(2f, fill.transform.localScale.x, 2);
		// By 3 s the energy is out: shooting stops, canShoot turns off, the bar reads (0, 1, 1),
		// and a new shoot request is refused.
		Engine.Run(1.5f);
		Assert.False(gun.shooting);
		Assert.False(gun.canShoot);
		Assert.Equal(new Vector3(0f, 1f, 1f), bar.transform.localScale);
		gun.shoot(true);
		Assert.False(gun.shooting);

		// Charging does not allow shooting at once. Half the bar is back after 5 s in all, and
		// full energy, 3, after 9.6 s, when canShoot returns and the bar is back to width 1.
		energy.charge();
		Engine.Run(0.5f);
		Assert.False(gun.canShoot);
		Engine.Run(4.5f);
		Assert.Equal(0.5f, bar.transform.localScale.x, 1);
		Engine.Run(4.6f);
		Assert.Equal(3f, energy.currentEnergy, 1);
		Assert.True(gun.canShoot);
		Assert.Equal(1f, bar.transform.localScale.x, 1);
		Assert.Equal(1f, bar.transform.localScale.y);
	}

	[Fact]
	public void emptyEnergyStopsShootingAtOnceAndAnEnemyResumesWhenFull()
	{
		// A controller whose energy starts at 0 blocks shooting from its first step. Discharging
		// it then leaves shooting off and the bar at width 0.
		GameObject unit = new GameObject("Android");
		unit.AddComponent<Animator>();
		SoldierShooting gun = unit.AddComponent<SoldierShooting>();
		AndroidEnergyController energy = unit.AddComponent<AndroidEnergyController>();
		energy.mgr = gun;
		energy.parentScaleTarget = new GameObject("EnergyBar");
		energy.scaleTarget = new GameObject("Fill");
		energy.currentEnergy = 0f;
		Engine.Step(0.02f);
		Assert.False(gun.canShoot);
		gun.shoot(true);
		energy.discharge();
		Assert.False(gun.shooting);
		Assert.Equal(0f, energy.parentScaleTarget.transform.localScale.x);

		// An enemy's controller is wired through mgrE and an Animator, and its shooting state is
		// read from the animator's shooting flag.
		GameObject enemy = new GameObject("EnemyAndroid");
		Animator anim = enemy.AddComponent<Animator>();
		SoldierEnemyShooting enemyGun = enemy.AddComponent<SoldierEnemyShooting>();
		enemyGun.aim = false;
		enemyGun.shootAnim = true;
		AndroidEnergyController enemyEnergy = enemy.AddComponent<AndroidEnergyController>();
		enemyEnergy.friendly = false;
		enemyEnergy.mgrE = enemyGun;
		enemyEnergy.anim = anim;
		Engine.Step(0.02f);
		enemyGun.shoot(true, Vector3.zero);
		anim.SetBool("shooting", true);
		enemyEnergy.discharge();
		// After 3 s of draining the flag is off. After charging it stays off for 9.4 s and is back
		// on by 9.7 s, so the enemy resumes only once the energy is full.
		Engine.Run(3f);
		Assert.False(anim.GetBool("shooting"));
		enemyEnergy.charge();
		Engine.Run(9.4f);
		Assert.False(anim.GetBool("shooting"));
		Engine.Run(0.3f);
		Assert.True(anim.GetBool("shooting"));
	}
}
