using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using GooglePlayGames;
using GooglePlayGames.BasicApi.SavedGame;
using PlayFab;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AccountTests : GameTest
{
	static PlayfabManager pf { get { return PlayfabManager.Instance; } }

	/// <summary>
	/// Logs in with a device id and runs the engine long enough for the request to answer. It fails
	/// the test unless the callback reported success, then returns the PlayFab id of that account.
	/// </summary>
	static string login(string device)
	{
		bool ok = false;
		pf.loginWithDevice(device, (s, e) => ok = s);
		Engine.Run(0.2f);
		Assert.True(ok);
		return pf.getPlayfabId();
	}

	[Fact]
	public void deviceLoginCreatesTheAccountAndReadsItAndThePhotonToken()
	{
		Assert.False(pf.isLoggedInAndReady());
		string a = login("phone-a");
		Assert.True(pf.isLoggedInAndReady());
		Assert.Equal(PlayFabServer.account(a).photonToken, pf.getPhotonToken());
		string b = login("phone-b");
		Assert.NotEqual(a, b);
		// Logging in again with the first device id must reach the same account as before.
		Assert.Equal(a, login("phone-a"));
	}

	[Fact]
	public void emailRegistersOnFirstLoginAndAWrongPasswordIsReported()
	{
		bool ok = false;
		// Seeded with a code the login does not return, so the later equality proves the callback
		// wrote it.
		PlayFabErrorCode code = PlayFabErrorCode.EventNotFound;
		pf.loginWithEmail("ann@example.com", "secret", (s, e) => { ok = s; code = e; });
		Engine.Run(0.3f);
		Assert.True(ok);
		string id = pf.getPlayfabId();
		Assert.Equal("secret", PlayFabServer.account(id).password);
		pf.loginWithEmail("ann@example.com", "wrong", (s, e) => { ok = s; code = e; });
		Engine.Run(0.3f);
		Assert.False(ok);
		Assert.Equal(PlayFabErrorCode.InvalidEmailOrPassword, code);
		pf.loginWithEmail("ann@example.com", "secret", (s, e) => ok = s);
		Engine.Run(0.3f);
		Assert.True(ok);
		Assert.Equal(id, pf.getPlayfabId());
	}

	[Fact]
	public void nicknamePanelReportsATakenNameAndNoConnection()
	{
		// An account named Rex exists before the test, so choosing that nickname collides.
		PlayFabServer.createAccount("Rex");
		login("phone-a");
		GameObject g = new GameObject("Nickname");
		InputField input = g.AddComponent<InputField>();
		Text message = J910.text("Message");
		mNicknamePanelController panel = g.AddComponent<mNicknamePanelController>();
		set(panel, "nicknameInput", input);
		set(panel, "messageText", message);
		// The panel starts inactive; initialise shows it because the logged-in account has no
		// nickname yet.
		g.SetActive(false);
		panel.initialise();
		Assert.True(g.activeSelf);
		input.text = "Rex";
		panel.confirm();
		Engine.Run(1);
		Assert.Equal("nickname is taken", message.text);
		PlayFabServer.online = false;
		input.text = "Max";
		panel.confirm();
		Engine.Run(1);
		Assert.Equal("no connection", message.text);
		PlayFabServer.online = true;
		// Input still holds Max, so this retry succeeds, hides the panel and stores the nickname;
		// the next initialise then leaves the panel hidden.
		panel.confirm();
		Engine.Run(1);
		Assert.False(g.activeSelf);
		Assert.Equal("Max", pf.getNickname());
		panel.initialise();
		Assert.False(g.activeSelf);
	}

	[Fact]
	public void playerFoundByNameIsAddedAsAFriendAndListed()
	{
		string rex = PlayFabServer.createAccount("Rex");
		string me = login("phone-a");
		create<mLobbyNavigator>().showFriendSelection();
		// The friend panel appears only after the scene transition reports its animation finished.
		Object.FindObjectOfType<mSceneTransitionAnimationController>().animationEnded();
		Engine.Run(0.1f);
		Transform panel = FriendsSelectionController.instance.transform;
		panel.Find("Search").GetComponent<InputField>().text = "Nobody";
		FriendsSelectionController.instance.search();
		Engine.Run(0.3f);
		Assert.True(panel.Find("NotFound").gameObject.activeSelf);
		panel.Find("Search").GetComponent<InputField>().text = "Rex";
		FriendsSelectionController.instance.search();
		Engine.Run(0.3f);
		AddPlayerCardController card = panel.Find("Players").GetComponentInChildren<AddPlayerCardController>();
		Assert.Equal("Rex", card.transform.Find("Nickname").GetComponent<Text>().text);
		card.add();
		Engine.Run(0.5f);
		Assert.Equal(new List<string> { rex }, PlayFabServer.account(me).friends);
		Assert.Equal("Rex", panel.Find("Friends").GetComponentInChildren<Text>().text);
	}

	[Fact]
	public void statisticsAndOnlineTimeAreReadBackThroughTheCloudScript()
	{
		string me = login("phone-a");
		ulong rating = 0, online = 0;
		// The rating is read inside the setStatistic callback, so it sees the score just written:
		// 42 in, 42 back.
		pf.setStatistic("Skirmish score", 42, () => pf.getUserRating(me, r => rating = r));
		pf.getLastUserOnlineTime(me, t => online = t);
		Engine.Run(0.3f);
		Assert.Equal(42UL, rating);
		Assert.True(online > 0);
	}

	[Fact]
	public void referralPaysTheInviterOnLoginAndABannedAccountCannotLogIn()
	{
		// Phone-b registers phone-a's account as its inviter and then bans itself. The inviter's
		// next login pays 100, a second login pays nothing more, and phone-b is refused with
		// AccountBanned.
		string inviter = login("phone-a");
		login("phone-b");
		pf.registerReferral(inviter, "ad-1");
		pf.banYourself();
		Engine.Run(0.1f);
		login("phone-a");
		Engine.Run(0.1f);
		Assert.Equal(100, CurrencyManager.GetCurrentMoney());
		login("phone-a");
		Assert.Equal(100, CurrencyManager.GetCurrentMoney());
		PlayFabErrorCode code = PlayFabErrorCode.EventNotFound;
		pf.loginWithDevice("phone-b", (ok, e) => code = e);
		Engine.Run(0.2f);
		Assert.Equal(PlayFabErrorCode.AccountBanned, code);
	}

	[Fact]
	public void invitationSentByOneAccountIsShownOnTheOthersPanel()
	{
		string alice = login("phone-a");
		PlayFabServer.account(alice).displayName = "Alice";
		string bob = login("phone-b");
		// Switch back to Alice, so the invitation goes from her account to Bob.
		login("phone-a");
		pf.invitePlayerToMultiMatch(bob, 21, "room-1");
		Engine.Run(0.1f);
		login("phone-b");
		mInvitationsManager.Instance.checkInvitations();
		Engine.Run(0.1f);
		create<mLobbyNavigator>();
		GameObject levels = new GameObject("Levels"), none = new GameObject("NoInvitations"), list = new GameObject("List");
		mInvitationCardController card = new GameObject("Invitation").AddComponent<mInvitationCardController>();
		// The card is also the template and stays the first child of List, which is why the shown
		// copy is child 1 and the count is 2.
		card.transform.SetParent(list.transform);
		set(card, "missionName", J910.text("Mission", card.transform));
		set(card, "coplayerName", J910.text("Coplayer", card.transform));
		set(card, "missionSubtext", J910.text("Subtext", card.transform));
		set(card, "stars", new[] { new GameObject("Star") });
		mInvitationsPanelController panel = create<mInvitationsPanelController>();
		set(panel, "hideObjects", new[] { levels });
		set(panel, "invitationTemplate", card);
		set(panel, "noInvitationsPanel", none);
		panel.show();
		Assert.Equal(2, list.transform.childCount);
		Transform shown = list.transform.GetChild(1);
		Assert.Equal("Alice", shown.Find("Coplayer").GetComponent<Text>().text);
		Assert.Equal("Factory", shown.Find("Mission").GetComponent<Text>().text);
		// While the panel is shown, each object in hideObjects is scaled to zero; hide restores
		// scale one.
		Assert.Equal(Vector3.zero, levels.transform.localScale);
		Assert.False(none.activeSelf);
		// The declined card is gone only after a step: then the count drops to 1 and the
		// empty-list panel shows.
		shown.GetComponent<mInvitationCardController>().decline();
		Engine.Step(0.02f);
		Assert.True(none.activeSelf);
		Assert.Equal(1, list.transform.childCount);
		panel.hide();
		Assert.Equal(Vector3.one, levels.transform.localScale);
	}

	static int freePort()
	{
		// Port 0 lets the system pick a free loopback port. The listener stops at once and only
		// the number is kept, so a later request to a port that nothing has opened finds no
		// server.
		TcpListener l = new TcpListener(IPAddress.Loopback, 0);
		l.Start();
		int port = ((IPEndPoint)l.LocalEndpoint).Port;
		l.Stop();
		return port;
	}

	static Animator checkVersion(string url, string until, mNicknamePanelController nickname = null)
	{
		mMultiplayerVersionSettings.getSettings().versionUrl = url;
		GameObject g = new GameObject("VersionCheck");
		// Components are added while the object is inactive, so their fields are set before
		// activation runs Awake and OnEnable.
		g.SetActive(false);
		Animator animator = g.AddComponent<Animator>();
		mMultiplayerVersionChecker checker = g.AddComponent<mMultiplayerVersionChecker>();
		set(checker, "nicknamePanel", nickname);
		set(checker, "loginDialog", new GameObject("Login").AddComponent<LoginDialogController>());
		g.SetActive(true);
		// Steps up to 2000 frames of 0.02 s, which is 40 s of engine time, until the awaited
		// animator flag is set. The sleep gives the listener thread wall-clock time to answer
		// between steps.
		for (int i = 0; i < 2000 && !animator.GetBool(until); i++)
		{
			Engine.Step(0.02f);
			Thread.Sleep(20);
		}
		return animator;
	}

	[Fact]
	public void versionCheckAnswersStoppedNotConnectedOutdatedOrCreatesTheAccountAndConnects()
	{
		string reply = "";
		string url = "http://127.0.0.1:" + freePort() + "/";
		HttpListener server = new HttpListener();
		server.Prefixes.Add(url);
		server.Start();
		Task.Run(() => {
			while (server.IsListening)
			{
				HttpListenerContext c = server.GetContext();
				// A null reply leaves the request unanswered, so the checker must give up on its
				// own timeout.
				if (reply == null) continue;
				byte[] body = Encoding.UTF8.GetBytes(reply);
				c.Response.OutputStream.Write(body, 0, body.Length);
				c.Response.Close();
			}
		});
		try
		{
			reply = "mpstopped";
			Assert.True(checkVersion(url, "stopped").GetBool("stopped"));
			Assert.True(checkVersion("http://127.0.0.1:" + freePort() + "/", "notconnected").GetBool("notconnected"));
			reply = null;
			float asked = Time.realtimeSinceStartup;
			Assert.True(checkVersion(url, "notconnected").GetBool("notconnected"));
			// Engine real time advances 0.02 s per step, so the unanswered request gives up after
			// about 4 s of it.
			Assert.InRange(Time.realtimeSinceStartup - asked, 4f, 4.1f);
			reply = "2";
			Assert.True(checkVersion(url, "outdated").GetBool("outdated"));
			reply = "1";
			GameObject g = new GameObject("Nickname");
			mNicknamePanelController nickname = g.AddComponent<mNicknamePanelController>();
			g.SetActive(false);
			Animator current = checkVersion(url, "out", nickname);
			Assert.True(current.GetBool("out"));
			Assert.False(current.GetBool("outdated"));
			Assert.True(pf.isLoggedInAndReady());
			Assert.True(ConnectionController.getInstance().isConnected());
			Assert.True(g.activeSelf);
		}
		finally
		{
			server.Stop();
		}
	}

	[Fact]
	public void signInAnswersNoUnlessTheHostSignsInAndTheCloudSaveIsRecovered()
	{
		// Before the host signs anyone in, Game Center initialises without a login and the GPGS
		// callback gets false.
		GameCenterManager.Instance.initialise();
		bool? gpgs = null;
		mGPGSManager.onGPGSConnected = ok => gpgs = ok;
		try
		{
			mGPGSManager.Instance.initialise();
			Engine.Run(0.1f);
			Assert.True(GameCenterManager.Instance.isInitialised());
			Assert.False(GameCenterManager.Instance.isLoggedIn());
			Assert.False(gpgs);

			// The host signs player-7 in, lets saved-game opens succeed and stores a cloud save
			// whose money and DNA the assertions read back as 500 and 20.
			Social.hostPlayerId = "player-7";
			PlayGamesPlatform.hostOpenStatus = SavedGameRequestStatus.Success;
			PlayGamesPlatform.hostStoreSavedGame("sejftgfwaawfejawfawm", Encoding.UTF8.GetBytes("{\"kojnz\": 500, \"dnaaq\": 20, \"rwrdrfrls\": 0, \"padding\": 0}"));
			GameCenterManager.Instance.login();
			new GameObject("GPGS").AddComponent<mGPGSManager>();
			Engine.Run(0.1f);
			Assert.Equal("player-7", GameCenterManager.Instance.getPlayerAuthCode());
			Assert.True(gpgs);
			Assert.Equal(500, CurrencyManager.GetCurrentMoney());
			Assert.Equal(20, CurrencyManager.Instance.GetCurrentDNA());
		}
		finally
		{
			// The callback is static, so it is cleared to keep it from firing in later tests.
			mGPGSManager.onGPGSConnected = null;
		}
	}
}
