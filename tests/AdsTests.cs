/*
 * Covers the ads layer through its managers and the fake Chartboost, Tapjoy and Facebook hosts,
 * with one scenario per test. The scenarios are the first-run ads dialog and its toggle,
 * interstitial spacing, offer wall and rewarded video availability, Chartboost reward callbacks,
 * Tapjoy currency, and share rewards. Each test builds its GameObjects by hand and moves time
 * forward with Engine.Step and Engine.Run. It then reads state back from the manager singletons
 * and from the calls the hosts record. J910 builds the named Text label that the video button
 * check reads.
 */
using System.Reflection;
using ChartboostSDK;
using TapjoyUnity;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

static class J910
{
	public static Text text(string name, Transform parent = null)
	{
		Text t = new GameObject(name).AddComponent<Text>();
		// Passing false for worldPositionStays keeps the local position, rotation and scale
		// unchanged instead of adjusting them to hold the world pose. With the default null
		// parent, the object stays at the scene root.
		t.transform.SetParent(parent, false);
		return t;
	}
}

public class AdsTests : GameTest
{
	[Fact]
	public void adsStayOffUntilTheDialogSavesTheChoiceAndTheToggleFollows()
	{
		// Both flags start false, so the run has neither turned ads on nor stored a choice. Every
		// later assertion in this test depends on that starting state.
		Assert.False(AdsManager.Instance.isAdsOn());
		Assert.False(AdsManager.Instance.hasSetAds());
		GameObject t = new GameObject("AdsToggle");
		Toggle toggle = t.AddComponent<Toggle>();
		Image icon = t.AddComponent<Image>();
		Material grey = Resources.Load<Material>("materials/Grayscale");
		AdsToggleManager manager = t.AddComponent<AdsToggleManager>();
		set(manager, "image", icon);
		set(manager, "grayscale", grey);
		// The toggle is wired to the manager by hand so that setting isOn later calls changed().
		// The checks after toggle.isOn = false depend on this listener.
		toggle.onValueChanged.AddListener(on => manager.changed());
		// The dialog needs an Animator because the test reads its "out" bool after the choice. It
		// starts inactive so the test can see the main menu activate it.
		AdsEnablingDialogController dialog = new GameObject("AdsDialog").AddComponent<Animator>().gameObject.AddComponent<AdsEnablingDialogController>();
		dialog.gameObject.SetActive(false);
		set(create<MainMenuNavigator>("MainMenu"), "adsEnablingDialog", dialog);
		// With no choice stored, three seconds after the main menu appears the dialog is active,
		// no choice is recorded and the toggle is still off.
		Engine.Run(3);
		Assert.True(dialog.gameObject.activeSelf);
		Assert.False(AdsManager.Instance.hasSetAds());
		Assert.False(toggle.isOn);

		// Accepting ads turns them on within one 0.02 second step and sets "out". After another
		// 2.1 seconds the dialog is inactive, the toggle is on and the icon's material is null.
		dialog.enableAds(true);
		Engine.Step(0.02f);
		Assert.True(AdsManager.Instance.isAdsOn());
		Assert.True(dialog.GetComponent<Animator>().GetBool("out"));
		Engine.Run(2.1f);
		Assert.False(dialog.gameObject.activeSelf);
		Assert.True(toggle.isOn);
		Assert.Null(icon.material);

		// Switching the toggle off turns ads off but keeps hasSetAds true, and the icon gets the
		// grayscale material. Because a choice is now saved, a second main menu leaves the dialog
		// hidden.
		toggle.isOn = false;
		Assert.False(AdsManager.Instance.isAdsOn());
		Assert.True(AdsManager.Instance.hasSetAds());
		Assert.Same(grey, icon.material);
		set(create<MainMenuNavigator>("MainMenu"), "adsEnablingDialog", dialog);
		Engine.Run(1);
		Assert.False(dialog.gameObject.activeSelf);
	}

	[Fact]
	public void interstitialsNeedAdsOnAndComeTenMinutesApart()
	{
		// Nothing is entered while ads are off. With ads on, 599 seconds is too soon and 601
		// seconds is enough. The next 599 seconds are then too soon again.
		Assert.False(AdsManager.Instance.interstitialZoneEntered());
		AdsManager.Instance.setAdsOn(true);
		Assert.False(AdsManager.Instance.interstitialZoneEntered());
		Engine.Run(599, 1);
		Assert.False(AdsManager.Instance.interstitialZoneEntered());
		Engine.Run(2, 1);
		Assert.True(AdsManager.Instance.interstitialZoneEntered());
		Engine.Run(599, 1);
		Assert.False(AdsManager.Instance.interstitialZoneEntered());
		Engine.Run(2, 1);
		// After another 601 seconds, turning ads off blocks the interstitial, and turning them
		// back on lets it through at once. So the off and on switch does not restart the
		// ten-minute wait.
		AdsManager.Instance.setAdsOn(false);
		Assert.False(AdsManager.Instance.interstitialZoneEntered());
		AdsManager.Instance.setAdsOn(true);
		Assert.True(AdsManager.Instance.interstitialZoneEntered());

		// The AdsManager is destroyed, then two main menus are created, each with a MainMenu
		// interstitial made ready just before it. The host records exactly one shown interstitial.
		Object.Destroy(AdsManager.Instance.gameObject);
		Engine.Step(0.02f);
		Chartboost.hostMakeInterstitialReady(CBLocation.MainMenu);
		create<MainMenuNavigator>("MainMenu");
		Engine.Step(0.02f);
		Chartboost.hostMakeInterstitialReady(CBLocation.MainMenu);
		create<MainMenuNavigator>("MainMenu");
		Engine.Step(0.02f);
		Assert.Equal(new[] { CBLocation.MainMenu }, Chartboost.hostShownInterstitials);
	}

	[Fact]
	public void offerWallAndRewardedVideoShowOnlyContentTheHostMadeReady()
	{
		// Pressing the offer card before the host has OFFERWALL content shows nothing. Once the
		// content is ready, canShowOfferwall turns true and the next press shows it once.
		AdsManager.Instance.initialise();
		Tapjoy.hostConnect();
		new GameObject("OfferCard").AddComponent<OfferButton>().pressed();
		Engine.Run(1);
		Assert.False(AdsManager.Instance.canShowOfferwall());
		Assert.Equal(0, TJPlacement.hostShownCount("OFFERWALL"));
		TJPlacement.hostSetContentReady("OFFERWALL");
		Engine.Step(0.02f);
		Assert.True(AdsManager.Instance.canShowOfferwall());
		new GameObject("OfferCard").AddComponent<OfferButton>().pressed();
		Assert.Equal(1, TJPlacement.hostShownCount("OFFERWALL"));

		// The video card is what the VideoAd shows when content is ready. The wild card shows in
		// its place when no video is available.
		GameObject panel = new GameObject("CoinsOffers");
		GameObject videoCard = new GameObject("VideoCard"), offerCard = new GameObject("OfferCard"), wild = new GameObject("WildCard");
		Button videoButton = new GameObject("VideoAd").AddComponent<Button>();
		VideoAd video = videoButton.gameObject.AddComponent<VideoAd>();
		video.whenReady = new[] { videoCard };
		video.whenNotReady = new GameObject[0];
		// Unity defers Awake and OnEnable for components added to an inactive object. Keeping the
		// panel off until coinsCards and wildCard are set means its enable code sees both fields.
		panel.SetActive(false);
		CoinsOffersPanelController offers = panel.AddComponent<CoinsOffersPanelController>();
		set(offers, "coinsCards", new[] { videoCard, offerCard, wild });
		set(offers, "wildCard", wild);
		panel.SetActive(true);
		// Without ready video content, the button is not interactable, the video card is hidden
		// and the wild card shows.
		Engine.Run(1.1f);
		Assert.False(videoButton.interactable);
		Assert.False(videoCard.activeSelf);
		Assert.True(wild.activeSelf);

		// Making VideoAdClicked ready flips all three within three seconds.
		TJPlacement.hostSetContentReady("VideoAdClicked");
		Engine.Run(3);
		Assert.True(videoButton.interactable);
		Assert.True(videoCard.activeSelf);
		Assert.False(wild.activeSelf);

		Text label = J910.text("Label");
		GameObject b = new GameObject("VideoButton");
		// The button is kept inactive until its label field is set. Its enable code then writes
		// "watch video" to the assigned label.
		b.SetActive(false);
		b.AddComponent<Button>();
		set(b.AddComponent<VideoButtonController>(), "label", label);
		b.SetActive(true);
		Assert.Equal("watch video", label.text);
		// With the content withdrawn, pressing the VideoAd still counts one show, but the button
		// controller's click adds none. The click writes "unavailable" and hides its button, and
		// three seconds later the panel swaps back to the wild card.
		TJPlacement.hostSetContentReady("VideoAdClicked", false);
		video.pressed();
		Assert.Equal(1, TJPlacement.hostShownCount("VideoAdClicked"));
		b.GetComponent<VideoButtonController>().clicked();
		Assert.Equal(1, TJPlacement.hostShownCount("VideoAdClicked"));
		Assert.Equal("unavailable", label.text);
		Assert.False(b.activeSelf);
		Engine.Run(3);
		Assert.False(videoCard.activeSelf);
		Assert.True(wild.activeSelf);
	}

	[Fact]
	public void chartboostVideoCompletionPaysOnlyTheLatestCallbackOnce()
	{
		// Only the callback passed to the latest showVideo is paid. The first completion comes
		// before any video is ready and pays nothing. The second pays second, and a video shown
		// straight through Chartboost, bypassing the manager, pays neither.
		ChartboostManager cb = ChartboostManager.Instance;
		Engine.Step(0.02f);
		Assert.False(cb.isVideoAvailable());
		int first = 0, second = 0;
		cb.showVideo(() => first++);
		Chartboost.hostCompleteRewardedVideo(CBLocation.Quests, 1);
		Chartboost.hostMakeRewardedVideoReady(CBLocation.Quests);
		Assert.True(cb.isVideoAvailable());
		cb.showVideo(() => second++);
		Assert.True(Chartboost.hostCompleteRewardedVideo(CBLocation.Quests, 1));
		Chartboost.hostMakeRewardedVideoReady(CBLocation.Quests);
		Chartboost.showRewardedVideo(CBLocation.Quests);
		Chartboost.hostCompleteRewardedVideo(CBLocation.Quests, 1);
		Assert.Equal(0, first);
		Assert.Equal(1, second);
	}

	[Fact]
	public void theQuestsPanelsVideoButtonFollowsChartboostAndTheVideoGivesOneNewQuest()
	{
		// With ads off and a Quests video ready, the quests panel opens with its video button
		// shown and no quest yet.
		AdsManager.Instance.setAdsOn(false);
		MainMenuNavigator menu = create<Camera>("MainMenu").gameObject.AddComponent<MainMenuNavigator>();
		Chartboost.hostMakeRewardedVideoReady(CBLocation.Quests);
		menu.showQuests();
		// The scene transition is finished by calling animationEnded directly.
		Object.FindObjectOfType<mSceneTransitionAnimationController>().animationEnded();
		Engine.Run(0.1f);
		mQuestsPanelController panel = Object.FindObjectOfType<mQuestsPanelController>();
		Assert.True(panel.newQuestButton.activeSelf);
		Assert.False(mQuestsManager.Instance.hasQuest());

		// Completing the video creates exactly one quest and hides the button. A later video shown
		// straight through Chartboost leaves that same quest current.
		panel.newQuestVideo();
		Assert.True(Chartboost.hostCompleteRewardedVideo(CBLocation.Quests, 1));
		mQuest quest = mQuestsManager.Instance.getCurrentQuest();
		Assert.NotNull(quest);
		Assert.False(panel.newQuestButton.activeSelf);
		Chartboost.hostMakeRewardedVideoReady(CBLocation.Quests);
		Chartboost.showRewardedVideo(CBLocation.Quests);
		Chartboost.hostCompleteRewardedVideo(CBLocation.Quests, 1);
		Assert.Same(quest, mQuestsManager.Instance.getCurrentQuest());
		quest.stopTracking();
	}

	[Fact]
	public void tapjoyCurrencyIsCreditedAsCoinsAndAPurchaseRequestGrantsNothing()
	{
		// Earning 30 "gems" credits 30 coins and opens a coins dialog whose Amount text reads
		// "+30".
		TapjoyManager.Instance.initialise();
		Tapjoy.hostEarnCurrency("gems", 30);
		Assert.Equal(30, CurrencyManager.GetCurrentMoney());
		Assert.Equal("+30", Object.FindObjectOfType<mCoinsEarnedDialogController>().transform.Find("Amount").GetComponent<Text>().text);

		Tapjoy.hostConnect();
		// Both placement requests complete, but neither the purchase request nor the reward
		// request changes the balance, which stays at 30.
		Assert.True(TJPlacement.hostPurchaseRequest("SHOP_LAUNCH", "coins_pack").hostCompleted);
		Assert.True(TJPlacement.hostRewardRequest("SHOP_LAUNCH", "hero", 1).hostCompleted);
		Assert.Equal(30, CurrencyManager.GetCurrentMoney());
	}

	[Fact]
	public void sharingPaysOnceAfterLoginAndTheButtonHides()
	{
		// The button stays inactive until its reward is set to 100, so its enable code sees that
		// value.
		GameObject button = new GameObject("Share");
		button.SetActive(false);
		FacebookShareButtonController share = button.AddComponent<FacebookShareButtonController>();
		set(share, "reward", 100);
		button.SetActive(true);
		// The first click, made without an access token, leaves the player logged out. Once a
		// token is set, the next click pays nothing and the one after pays 100, hides the button
		// and shows the thank-you message.
		share.clicked();
		Engine.Run(0.1f);
		Assert.False(FacebookManager.Instance.isLoggedIn());
		FacebookManager.hostAccessToken = "token";
		try
		{
			share.clicked();
			Engine.Run(0.1f);
			Assert.Equal(0, CurrencyManager.GetCurrentMoney());
			share.clicked();
			Engine.Run(0.1f);
			Assert.Equal(100, CurrencyManager.GetCurrentMoney());
			Assert.False(button.activeSelf);
			Assert.Equal("Thank you for sharing us.", Object.FindObjectOfType<mCoinsEarnedDialogController>().transform.Find("Message").GetComponent<Text>().text);
			// A share button created after the reward has been paid is already inactive.
			Assert.False(new GameObject("Share").AddComponent<FacebookShareButtonController>().gameObject.activeSelf);
		}
		finally
		{
			// hostAccessToken is static, so clearing it in finally keeps the logged-in state out
			// of later tests even when an assertion fails.
			FacebookManager.hostAccessToken = null;
		}
	}
}
