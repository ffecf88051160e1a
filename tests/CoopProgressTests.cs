/*
 * Checks co-op progress through menu objects built with MenuTest helpers: level cards locked by
 * stars, the locked dialog and its unlock purchase, the detail panel, the overall percentage, and
 * the mission completed dialog's payout. Both tests first record level 20 as completed with 4
 * clones.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class CoopProgressTests : MenuTest
{
	[Fact]
	public void levelCardsLockByStarsAndOpenTheDetailOrTheLockedDialog()
	{
		mCoopLevelsProgressManager.trackLevelCompleted(20, 4);
		mLobbyNavigator lobby = build<mLobbyNavigator>();
		mCoopLevelDetailController detail = (mCoopLevelDetailController)get(lobby, "coopDetail");
		detail.gameObject.AddComponent<Animator>();
		lobby.gameObject.SetActive(true);
		mCoopLevelCardsController cards = build<mCoopLevelCardsController>();
		GameObject template = obj(cards, "cardTemplate");
		template.AddComponent<Image>();
		fill(template.AddComponent<mCoopLevelCardController>());
		cards.gameObject.SetActive(true);

		mCoopLevelCardController[] shown = cards.GetComponentsInChildren<mCoopLevelCardController>();
		// Four cards are built. The first, Outpost, shows its second star but not its third and
		// shows allStars, while the second card does not.
		Assert.Equal(4, shown.Length);
		Assert.Equal("Outpost", text(shown[0], "levelname"));
		Assert.True(obj(shown[0], "star2").activeSelf);
		Assert.False(obj(shown[0], "star3").activeSelf);
		Assert.True(obj(shown[0], "allStars").activeSelf);
		Assert.False(obj(shown[1], "allStars").activeSelf);

		// The locked dialog reports 1 more star needed for card 1 and 4 for card 2. unlockAll is
		// checked through the log line it writes, caught by a Debug.onLog handler that is removed
		// again before the assert.
		shown[1].clicked();
		mMissionLockedDialogController locked = (mMissionLockedDialogController)get(lobby, "coopLocked");
		Assert.Equal("1", text(locked, "starsLeft"));
		string log = null;
		System.Action<string> onLog = line => log = line;
		Debug.onLog += onLog;
		locked.unlockAll();
		Debug.onLog -= onLog;
		Assert.Equal("Purchase started: missionsunlock", log);
		shown[2].clicked();
		Assert.Equal("4", text(locked, "starsLeft"));

		shown[0].clicked();
		Assert.True(detail.gameObject.activeSelf);
		Assert.Equal("Outpost", text(detail, "missionName"));
		Assert.Equal("4", text(detail, "clonesRecord"));

		// With only this level done, the overall percentage text reads "16%" after one step.
		Text percentage = create<Text>();
		percentage.gameObject.AddComponent<mCoopProgressPercentageTextController>();
		Engine.Step(0.02f);
		Assert.Equal("16%", percentage.text);
	}

	[Fact]
	public void missionCompletedPaysOnlyNewStarsAndTellsANewRecord()
	{
		SceneManager.LoadScene(20);
		mCoopLevelsProgressManager.trackLevelCompleted(20, 4);
		mMissionCompletedDialogController first = build<mMissionCompletedDialogController>();
		// setup(70, 3) beats the stored record of 4, reports a new highscore, turns on the third
		// star and pays 60 coins.
		first.setup(70, 3);
		Assert.Equal("New highscore!", text(first, "messageText"));
		Assert.Equal("60", text(first, "coinsText"));
		Assert.True(obj(first, "star3").activeSelf);
		Assert.Equal(60, CurrencyManager.GetCurrentMoney());
		Text coins = (Text)get(first, "currentCoinsText");
		Assert.Equal("0", coins.text);
		// The current coins text starts at "0" and reaches "60" within 3.1 seconds once a
		// NumberTextIncrementer is attached.
		coins.gameObject.AddComponent<NumberTextIncrementer>();
		first.incrementCurrentCoinsText();
		Engine.Run(3.1f);
		Assert.Equal("60", coins.text);

		mMissionCompletedDialogController second = build<mMissionCompletedDialogController>();
		// setup(70, 5) earns no new stars. It pays 0, shrinks the coin drop to zero scale, shows
		// two stars and leaves the balance at 60.
		second.setup(70, 5);
		Assert.Equal("Good job!", text(second, "messageText"));
		Assert.Equal("0", text(second, "coinsText"));
		Assert.Equal(Vector3.zero, obj(second, "coinsDrop").transform.localScale);
		Assert.False(obj(second, "star3").activeSelf);
		Assert.True(obj(second, "star2").activeSelf);
		Assert.Equal(60, CurrencyManager.GetCurrentMoney());
	}
}
