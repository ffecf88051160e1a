/*
 * Checks menu flow and small layout components. Scene changes and panels run behind the
 * scene-transition fade: its "in" and "out" triggers are read from its Animator, and clipEnds
 * signals the end of its clip by hand. Other tests cover the loading title's dots, tips that stop
 * time, UI scalers, shadows and sorting layers, unit cards, co-op texts and the managers started
 * from scene 0. placed is used wherever a component must see its Inspector fields in Awake.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class NavigationLayoutAndStartTests : GameTest
{
	// a component whose Inspector fields are set before its Awake
	static T placed<T>(GameObject go, System.Action<T> inspector) where T : Component
	{
		// Deactivating the object first holds back Awake and OnEnable of the new component until
		// SetActive(true), which comes after the callback has set its fields.
		go.SetActive(false);
		T c = go.AddComponent<T>();
		inspector(c);
		go.SetActive(true);
		return c;
	}

	static T add<T>(GameObject parent, string name) where T : Component
	{
		// The child is parented with worldPositionStays false, so it keeps its default local
		// position and scale under the parent.
		T c = new GameObject(name).AddComponent<T>();
		c.transform.SetParent(parent.transform, false);
		return c;
	}

	static mSceneTransitionAnimationController fade()
	{
		// The fade controller is read from the transition manager's animController field.
		return (mSceneTransitionAnimationController)get(mSceneTransitionManager.Instance, "animController");
	}

	// the animation event at the end of the fade's clip
	static void clipEnds()
	{
		fade().GetComponentInChildren<mSceneTransitionHiderController>(true).animationEnded();
	}

	static List<string> fadeTriggers()
	{
		// Returns the list of triggers set on the fade's Animator, in order, which the tests
		// compare against whole sequences.
		return fade().GetComponentInChildren<Animator>(true).triggers;
	}

	[Fact]
	public void escapeGoesBackThroughAFadeAndASceneLoad()
	{
		// Escape in scene 1 starts the fade "in", but scene 0 is loaded only at the clip's end.
		// That load destroys the camera and triggers "out", and the second clip end hides the
		// fade.
		SceneManager.LoadScene(1);
		Camera cam = create<Camera>("MissionsSelect");
		cam.gameObject.AddComponent<MissionsSelectNavigator>();
		int loaded = -1;
		SceneManager.sceneLoaded += (s, m) => loaded = s.buildIndex;
		Engine.Step(0.02f);
		Input.hostPressKey(KeyCode.Escape);
		Engine.Step(0.02f);

		Assert.True(fade().gameObject.activeInHierarchy);
		Assert.Equal(new[] { "in" }, fadeTriggers());
		Assert.Equal(-1, loaded);

		clipEnds();
		Assert.Equal(0, loaded);
		Assert.True(cam == null);
		Assert.Equal(new[] { "in", "out" }, fadeTriggers());
		clipEnds();
		Assert.False(fade().gameObject.activeSelf);
	}

	[Fact]
	public void aPanelOpensAndExitsBehindTheFadeAndLocksTheBackButtonMeanwhile()
	{
		Camera cam = create<Camera>("MainMenu");
		AdsManager.Instance.setAdsOn(false);
		MainMenuNavigator menu = cam.gameObject.AddComponent<MainMenuNavigator>();
		// Debug output is collected so the test can tell whether Escape logged "Quit".
		List<string> log = new List<string>();
		System.Action<string> onLog = log.Add;
		Debug.onLog += onLog;
		int loads = 0;
		SceneManager.sceneLoaded += (s, m) => loads++;

		// The friend panel opens after the first clip end and is attached to the menu camera. The
		// fade's "out" trigger follows on the next step.
		menu.showFriendSelection();
		Engine.Step(0.02f);
		clipEnds();
		FriendsSelectionController panel = Object.FindObjectOfType<FriendsSelectionController>();
		Assert.Same(cam, panel.GetComponent<Canvas>().worldCamera);
		Assert.Equal(new[] { "in" }, fadeTriggers());
		Engine.Step(0.02f);
		Assert.Equal(new[] { "in", "out" }, fadeTriggers());
		clipEnds();

		// While the panel is open, Escape must not log Quit.
		Input.hostPressKey(KeyCode.Escape);
		Engine.Step(0.02f);
		Assert.DoesNotContain("Quit", log);

		// hide runs another in/out fade and destroys the panel without loading a scene. Only after
		// that does Escape log Quit.
		panel.hide();
		Assert.True(fade().gameObject.activeSelf);
		clipEnds();
		Assert.Equal(new[] { "in", "out", "in", "out" }, fadeTriggers());
		Engine.Step(0.02f);
		Assert.True(panel == null);
		Assert.Equal(0, loads);
		Input.hostPressKey(KeyCode.Escape);
		Engine.Step(0.02f);
		Debug.onLog -= onLog;
		Assert.Contains("Quit", log);
	}

	[Fact]
	public void theLoadingTitleCyclesItsDotsOnUnscaledTime()
	{
		Text text = create<Text>();
		LoadingTitleController title = text.gameObject.AddComponent<LoadingTitleController>();
		title.title = "Loading";
		// With timeScale 0, scaled time stands still, so the dots can only advance on unscaled
		// time. Over five 0.5 s steps the expected dots are one, two, three, three, then one
		// again.
		Time.timeScale = 0;
		List<string> seen = new List<string>();
		for (int i = 0; i < 5; i++)
		{
			Engine.Step(0.5f);
			seen.Add(text.text);
		}
		Assert.Equal(new[] { "Loading\n.", "Loading\n..", "Loading\n...", "Loading\n...", "Loading\n." }, seen);
	}

	static TipManager tip(params string[] texts)
	{
		// Builds an inactive TipManager under a fresh Tips object, with a text, a bubble Animator,
		// a bubble RectTransform whose anchorMin is 0.1 and a button.
		TipManager tip = add<TipManager>(new GameObject("Tips"), "Tip");
		tip.texts = texts;
		tip.txt = add<Text>(tip.gameObject, "Text");
		tip.bubbleAnim = add<Animator>(tip.gameObject, "Bubble");
		tip.bubble = tip.bubbleAnim.gameObject.AddComponent<RectTransform>();
		tip.bubble.anchorMin = new Vector2(0.1f, 0.1f);
		tip.button = add<RectTransform>(tip.gameObject, "Button");
		tip.gameObject.SetActive(false);
		return tip;
	}

	[Fact]
	public void theCoinTipStopsTimeThroughItsTextsAndRestoresIt()
	{
		SceneManager.LoadScene(5);
		// The coins tip is registered as the TipsManager's coinsMissionTip, which the coin
		// button's click opens.
		TipManager coins = tip("Stars give coins.", "Fewer clones give more stars and so more coins to spend.");
		set(coins.transform.parent.gameObject.AddComponent<TipsManager>(), "coinsMissionTip", coins);
		MissionCompletedCoinTipManager coinButton = create<MissionCompletedCoinTipManager>();
		Time.timeScale = 0.5f;

		coinButton.clicked();
		Assert.True(coins.gameObject.activeSelf);
		// Opening the tip sets timeScale to 0 while the 0.5 from before is kept.
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(coins.texts[0], coins.txt.text);
		// The expected bubble top is 0.25 + Lerp(0.1, 0.7, 17/130): 17/130 ≈ 0.1308, which gives
		// 0.1 + 0.6 × 0.1308 ≈ 0.1785, so the top is about 0.4285.
		Assert.Equal(0.25f + Mathf.Lerp(0.1f, 0.7f, 17 / 130f), coins.bubble.anchorMax.y, 4);

		// Ending the first of the two texts triggers "start" on the bubble, and after 0.3 s the
		// second text shows with time still stopped. Ending the last text hides the tip and
		// restores 0.5.
		coins.EndTip();
		Assert.Equal(new[] { "start" }, coins.bubbleAnim.triggers);
		Engine.Run(0.3f);
		Assert.Equal(coins.texts[1], coins.txt.text);
		Assert.Equal(0, Time.timeScale);
		coins.EndTip();
		Assert.False(coins.gameObject.activeSelf);
		Assert.Equal(0.5f, Time.timeScale);

		SceneManager.LoadScene(1);
		// In scene 1, a tip started and ended directly leaves timeScale at 1, not the 0.5 set
		// before it.
		TipManager one = tip("One text.");
		Time.timeScale = 0.5f;
		one.StartTip();
		one.EndTip();
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void pauseScalersShadowAndSortingLayerFitTheScreen()
	{
		RectTransform bar = new GameObject("TopBar", typeof(RectTransform)).GetComponent<RectTransform>();
		bar.anchorMin = new Vector2(0, 0.8f);
		RectTransform pause = add<RectTransform>(bar.gameObject, "Pause");
		pause.anchorMin = new Vector2(0.9f, 0.4f);
		pause.anchorMax = new Vector2(1, 0.9f);
		pause.gameObject.AddComponent<PauseButtonScaler>();
		// Worked value: 1 − 0.5 × 1080 × 0.2 / 1920 = 1 − 0.05625 = 0.94375 for anchorMin.x, with
		// y kept at 0.4.
		Assert.Equal(new Vector2(1 - 0.5f * 1080 * 0.2f / 1920, 0.4f), pause.anchorMin);

		RectTransform panel = new GameObject("PausePanel", typeof(RectTransform)).GetComponent<RectTransform>();
		panel.anchorMin = new Vector2(0, 0.25f);
		panel.anchorMax = new Vector2(1, 0.75f);
		panel.gameObject.AddComponent<PausePanelScaler>();
		// The panel's x anchors 0.134375 and 0.865625 lie symmetric about the centre, a width of
		// 0.73125.
		Assert.Equal(new Vector2(0.134375f, 0.25f), panel.anchorMin);
		Assert.Equal(new Vector2(0.865625f, 0.75f), panel.anchorMax);

		// X 4, Y −2 and blur 2 become distance (6, −3) and blur 3, each value scaled by 1.5.
		ScalenUIShadow shadow = placed<ScalenUIShadow>(new GameObject("Title"), c => { set(c, "X", 4f); set(c, "Y", -2f); set(c, "blur", 2f); });
		Engine.Step(0.02f);
		Assert.Equal(new Vector2(6, -3), shadow.effectDistance);
		Assert.Equal(3f, shadow.blurSpread);

		GameObject sparks = new GameObject("Sparks", typeof(ParticleSystem), typeof(Renderer));
		// On the object with a ParticleSystem, the layer and order are applied. The plain
		// Renderer, given an order but no layout, keeps order 0.
		placed<LayoutSetter>(sparks, c => { c.sortingOrder = 7; c.layout = "effects"; });
		Assert.Equal("effects", sparks.GetComponent<Renderer>().sortingLayerName);
		Assert.Equal(7, sparks.GetComponent<Renderer>().sortingOrder);
		Renderer plain = new GameObject("Plain", typeof(Renderer)).GetComponent<Renderer>();
		placed<LayoutSetter>(plain.gameObject, c => c.sortingOrder = 7);
		Assert.Equal(0, plain.sortingOrder);
	}

	[Fact]
	public void unitCardsShowPriceLockAndShortMoney()
	{
		Singleton<mBoughtItemsManager>.Instance.setUnitBought(5, 700);
		// Money starts at 200, below the fifth card's price of 700, so that card shows red price
		// text and a disabled toggle.
		placed<mMoneyManager>(new GameObject("Money"), c => set(c, "startingMoney", 200));
		GameObject cards = new GameObject("Cards", typeof(RectTransform));
		GameObject card = new GameObject("Card", typeof(RectTransform), typeof(Toggle), typeof(Animator));
		card.transform.SetParent(cards.transform, false);
		card.transform.localScale = new Vector3(0.5f, 0.5f, 1);
		Material grey = new Material();
		// The template is configured before its Awake. UnitSelection then fills Cards with six
		// cards, and each keeps the template's 0.5 scale.
		mUnitCardManager template = placed<mUnitCardManager>(card, c => {
			set(c, "price", add<Text>(add<RectTransform>(card, "PriceBar").gameObject, "Price"));
			set(c, "img", add<Image>(card, "Image"));
			set(c, "unitName", add<Text>(card, "Name"));
			set(c, "lowMoneyTeColor", Color.red);
			set(c, "lowMoneyShader", grey);
			set(c, "lockedText", add<Text>(card, "Locked").gameObject);
			set(c, "lockedImage", add<Image>(card, "Lock").gameObject);
			obj(c, "lockedText").SetActive(false);
			obj(c, "lockedImage").SetActive(false);
		});
		placed<mUnitSelectionManager>(new GameObject("UnitSelection"), c => set(c, "cardTemplate", template));
		Engine.Step(0.02f);

		mUnitCardManager[] made = cards.GetComponentsInChildren<mUnitCardManager>();
		Assert.Equal(6, made.Length);
		mUnitCardManager rifleman = made[0], sniper = made[1], juggernaut = made[4];
		Assert.Equal("0", text(rifleman, "price"));
		Assert.Equal("Rifleman", text(rifleman, "unitName"));
		Assert.Equal(new Vector3(0.5f, 0.5f, 1), rifleman.transform.localScale);
		Assert.True(rifleman.GetComponent<Toggle>().enabled);
		Assert.Null(((Image)get(rifleman, "img")).material);

		// The second card is locked: its price bar is hidden, the lock text is shown, the image
		// gets the grey material and the toggle is disabled.
		Assert.False(((Text)get(sniper, "price")).transform.parent.gameObject.activeSelf);
		Assert.True(obj(sniper, "lockedText").activeSelf);
		Assert.Same(grey, ((Image)get(sniper, "img")).material);
		Assert.False(sniper.GetComponent<Toggle>().enabled);

		Assert.Equal("700", text(juggernaut, "price"));
		Assert.True(((Text)get(juggernaut, "price")).transform.parent.gameObject.activeSelf);
		Assert.Equal(Color.red, ((Text)get(juggernaut, "price")).color);
		Assert.False(juggernaut.GetComponent<Toggle>().enabled);
		Assert.False(obj(juggernaut, "lockedText").activeSelf);
	}

	[Fact]
	public void coopTextsShowTheCoplayerLevelAndObjective()
	{
		string[] objectives = { "Kill all the enemy clones!", "Destroy the enemy cloning machine!", "Defend the cloning machine!", "Defeat the boss!" };
		for (int i = 0; i < 4; i++)
		{
			// Scenes 20 to 23 show the four objectives in order.
			SceneManager.LoadScene(20 + i);
			Text objective = create<Text>("Objective");
			placed<mObjectivePanelController>(objective.gameObject, c => set(c, "objectiveText", objective));
			Engine.Step(0.02f);
			Assert.Equal(objectives[i], objective.text);
		}

		// After a room is created as Bob and joined, scene 21's status texts show the co-player
		// name and the level name.
		PhotonNetwork.ConnectUsingSettings("1");
		PhotonNetwork.hostCreateRoom("room", new ExitGames.Client.Photon.Hashtable(), "Bob");
		Engine.Step(0.02f);
		PhotonNetwork.JoinRoom("room");
		Engine.Step(0.02f);
		SceneManager.LoadScene(21);
		Text player = create<Text>("Player"), level = create<Text>("Level");
		placed<mGameOptionsStatusTextController>(new GameObject("Status"), c => { set(c, "playerNameText", player); set(c, "levelNameText", level); });
		Engine.Step(0.02f);
		Assert.Equal("Bob", player.text);
		Assert.Equal("Factory", level.text);
	}

	[Fact]
	public void sceneZeroStartsTheManagers()
	{
		// Scene 0 is built as a lone GameStart object, and 100 s of running lets it start each
		// manager checked below. The saved game stored for this player is expected to come back as
		// 750 money.
		Social.hostPlayerId = "player-7";
		GooglePlayGames.PlayGamesPlatform.hostOpenStatus = GooglePlayGames.BasicApi.SavedGame.SavedGameRequestStatus.Success;
		GooglePlayGames.PlayGamesPlatform.hostStoreSavedGame("sejftgfwaawfejawfawm", System.Text.Encoding.UTF8.GetBytes("{\"kojnz\": 750, \"dnaaq\": 0, \"rwrdrfrls\": 0, \"padding\": 0}"));
		SceneManager.hostBuildScene = i => new GameObject("Start").AddComponent<GameStart>();
		SceneManager.LoadScene(0);
		SceneManager.hostBuildScene = null;
		Engine.Run(100f);

		PlayFab.PlayFabServer.Account account = PlayFab.PlayFabServer.account(PlayFab.PlayFabServer.currentId);
		Assert.Equal(SystemInfo.deviceUniqueIdentifier, account.logins["custom"]);
		Assert.NotNull(Singleton<PlayfabManager>.Instance.onLoggedIn);
		Assert.True(Singleton<ABTestingManager>.Instance.getTestingValue());
		// The next quest must be between 1 s and 3 h minus 99 s away.
		Assert.InRange(Singleton<mQuestsManager>.Instance.getSecondsToNextQuest(), 1, 3 * 3600 - 99);
		Assert.True(GooglePlayGames.PlayGamesPlatform.hostActivated);
		Assert.Equal(750, CurrencyManager.GetCurrentMoney());
		Assert.True(Singleton<GameCenterManager>.Instance.isInitialised());
		Assert.Contains(ChartboostSDK.CBLocation.Quests, ChartboostSDK.Chartboost.hostCacheRequests);
		Assert.NotNull(Object.FindObjectOfType<TapjoyManager>());
		Assert.Equal(90, Singleton<mUserProgressManager>.Instance.getTimePlayed());
		Assert.NotNull(Singleton<GlobalCallbacksManager>.Instance.onSingleplayerGameStarted);
	}
}
