/*
 * Checks the quest flow in the menus: a quest is offered once a three-hour wait ends, then shown,
 * tracked, completed and paid, and the quests button's pulse follows each stage. Other tests cover
 * what cuts the wait short, which events move which quest, and how the next quest is chosen from
 * the settings list.
 */
using System;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class QuestsTests : MenuTest
{
	[Fact]
	public void questArrivesAfterTheWaitIsShownTrackedCompletedAndPaid()
	{
		MainMenuNavigator menu = build<MainMenuNavigator>();
		menu.gameObject.AddComponent<Camera>();
		menu.gameObject.SetActive(true);
		mQuestsButtonController button = build<mQuestsButtonController>();
		Animator pulse = button.gameObject.AddComponent<Animator>();
		button.gameObject.SetActive(true);
		mQuestsManager.Instance.initialise();

		// Runs three hours less 30 s in 10 s steps with no quest yet; the next minute crosses the
		// mark.
		Engine.Run(3 * 60 * 60 - 30, 10);
		Assert.False(mQuestsManager.Instance.hasQuest());
		Engine.Run(60, 10);
		Assert.True(mQuestsManager.Instance.hasQuest());
		Assert.Equal(1, PersistedProInt.getPersistedInt("kuarefsanawdtkvest", -1).getValue());
		Assert.True(pulse.GetBool("Pulsing"));

		// A kill fired before the quests panel has been opened does not count, because the panel
		// still shows 0/10.
		SoldierEnemyController.onEnemyKilled?.Invoke(3);
		menu.showQuests();
		Object.FindObjectOfType<mSceneTransitionAnimationController>().animationEnded();
		Engine.Step(0.02f);
		mQuestsPanelController panel = Object.FindObjectOfType<mQuestsPanelController>();
		Assert.Equal("Exterminator", text(panel, "questName"));
		Assert.Equal("0/10", text(panel, "questProgress"));
		Assert.Equal("100", text(panel, "questReward"));
		Assert.True(mQuestsManager.Instance.isQuestViewed());
		Assert.False(pulse.GetBool("Pulsing"));

		// Ten kills with the same argument complete the quest and bring up the completed panel,
		// and the pulse returns.
		for (int i = 0; i < 10; i++) SoldierEnemyController.onEnemyKilled(3);
		Engine.Step(0.02f);
		Assert.Equal("Exterminator", text(Object.FindObjectOfType<mQuestCompletedPanelController>(), "questName"));
		Assert.True(pulse.GetBool("Pulsing"));

		// Collecting pays 100 coins and clears both the quest and the pulse. The panel then shows
		// a countdown whose hours read 02 or 03.
		panel.questRewardCollected();
		Assert.Equal(100, CurrencyManager.GetCurrentMoney());
		Assert.False(mQuestsManager.Instance.hasQuest());
		Assert.False(pulse.GetBool("Pulsing"));
		Engine.Step(0.02f);
		Assert.True(obj(panel, "noQuestObject").activeSelf);
		Assert.Matches(@"^0[23]:[0-5]\d:[0-5]\d$", text(panel, "timerText"));
	}

	[Fact]
	public void aFirstQualifyingMissionCutsTheWaitShort()
	{
		mQuestsManager.Instance.initialise();
		Engine.Step(1);
		// Completing mission 6 does not bring a quest forward; completing mission 7 does, within 3
		// s.
		completeMission(6, 1);
		Engine.Run(3, 1);
		Assert.False(mQuestsManager.Instance.hasQuest());
		completeMission(7, 1);
		Engine.Run(3, 1);
		Assert.True(mQuestsManager.Instance.hasQuest());
	}

	/// <summary>
	/// Marks a quest as received and starts tracking it, with done as the completion callback.
	/// </summary>
	static mQuest track(int id, Action done)
	{
		mQuest quest = mQuestSettings.getSettings().getQuest(id);
		quest.questReceived();
		quest.startTracking(done);
		return quest;
	}

	[Fact]
	public void onlyEventsOfTheQuestsKindMoveItsProgress()
	{
		int done = 0;
		mQuest level = track(0, () => done++);
		completeMission(21, 2);
		completeMission(20, 6);
		// Neither earlier mission completion moves quest 0. The (20, 5) completion and the coop
		// completion of level 20 together finish it and call done once.
		Assert.Equal(0, level.getCurrentProgress());
		completeMission(20, 5);
		mCoopGameController.onCoopGameCompleted(20, 3);
		Assert.Equal(1, done);
		Assert.True(level.isCompleted());
		level.stopTracking();

		mQuest heli = track(2, () => done++);
		SoldierEnemyController.onEnemyKilled(3);
		mEnemyUnitController.onCoopEnemyKilled(5);
		// Only one of the two kill events counts toward quest 2. For quest 7, each
		// mEnemyUnitController death adds one.
		Assert.Equal(1, heli.getCurrentProgress());
		heli.stopTracking();

		mQuest kills = track(7, () => done++);
		create<mEnemyUnitController>().onDie();
		create<mEnemyUnitController>().onDie();
		Assert.Equal(2, kills.getCurrentProgress());
	}

	[Fact]
	public void ineligibleQuestsArePassedOverAndTheListWraps()
	{
		mQuestSettings settings = mQuestSettings.getSettings();
		// With the current index at 8, getNextQuest wraps to index 0, a level-complete quest. Once
		// the hero is unlocked, the same start gives a hero-item purchase quest instead.
		PersistedProInt.getPersistedInt("karentkvestik", 0).setValue(8);
		Assert.IsType<mLevelCompleteQuest>(settings.getNextQuest());
		Assert.Equal(0, settings.getCurrentQuestId());

		mUserProgressManager.Instance.getHeroProgress().unlockHero();
		PersistedProInt.getPersistedInt("karentkvestik", 0).setValue(8);
		Assert.IsType<HeroItemPurchaseQuest>(settings.getNextQuest());
	}
}
