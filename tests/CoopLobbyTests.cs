/*
 * Drives the co-op lobby's detail panel through the fake Photon and PlayFab layers: random
 * matching, invites and accepted invitations, going back, a player leaving and a dropped
 * connection. Progress is read from the "stage" integer on the panel's Animator. The other
 * player's messages are injected with from, and this side's messages are read back with sent.
 */
using System.Linq;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;
using Xunit;

public class CoopLobbyTests : CoopTest
{
	[Fact]
	public void randomMatchConnectsTradesRecordsAndStartsTheMissionWhenBothAreReady()
	{
		// The stage is 2 just after playWithRandomPlayer, 3 after half a second and 4 once Bob
		// joins. The single highscore message sent carries the 4 clones recorded for L.
		lobby();
		mCoopLevelsProgressManager.trackLevelCompleted(L, 4);
		nav.showCoopDetail(L);
		detail.playWithRandomPlayer();
		Engine.Step(.02f);
		Assert.Equal(2, stage(detail));
		Engine.Run(.5f);
		Assert.Equal(3, stage(detail));
		other = PhotonNetwork.hostJoin("Bob");
		Engine.Run(.2f);
		Assert.Equal(4, stage(detail));
		Assert.Equal("Bob", text(detail, "coPlayerName"));
		Assert.Equal(4, get(sent().OfType<mCoopLevelHighscoreRunnableMessage>().Single(), "clonesUsed"));

		// Bob's highscore message (2, 7) turns on his second star but not his third and shows "7"
		// as his clone record.
		from(new mCoopLevelHighscoreRunnableMessage(2, 7));
		Assert.True(obj(detail, "coStar2").activeSelf);
		Assert.False(obj(detail, "coStar3").activeSelf);
		Assert.Equal("7", text(detail, "coClonesRecord"));

		// This side being ready alone sends no countdown. When the other side's ready message
		// arrives, one countdown is sent and stage 5 begins. No transition exists at 4.9 seconds,
		// and after 5 seconds the fade lands on L.
		detail.setReadyPressed();
		Engine.Step(.02f);
		Assert.Empty(sent().OfType<mStartCountdownRunnableMessage>());
		from(new mPlayerReadyRunnableMessage(false, true));
		Engine.Step(.02f);
		Assert.Single(sent().OfType<mStartCountdownRunnableMessage>());
		Assert.Equal(5, stage(detail));
		Engine.Run(4.9f);
		Assert.Null(UnityEngine.Object.FindObjectOfType<mSceneTransitionAnimationController>());
		Engine.Run(.1f);
		fadeIn();
		Assert.Equal(L, scene());
	}

	[Fact]
	public void invitingAFriendAndAcceptingAnInvitationConnectTheSameWay()
	{
		// Inviting uses a room that is not visible, and the room's name is written into Ann's
		// PlayFab invites.
		lobby();
		PlayFabServer.currentId = PlayFabServer.createAccount("Me");
		string friend = PlayFabServer.createAccount("Ann");
		nav.showCoopDetail(L);
		detail.playWithInvitedPlayer();
		FriendsSelectionController.selectionCallback(new FriendInfo { FriendPlayFabId = friend, TitleDisplayName = "Ann" });
		Assert.Equal(2, stage(detail));
		Engine.Run(1.1f);
		Assert.Equal(3, stage(detail));
		Assert.False(PhotonNetwork.room.IsVisible);
		Assert.Equal(PhotonNetwork.room.Name, PlayFabServer.account(friend).invites.Single().room);
		other = PhotonNetwork.hostJoin("Ann");
		Engine.Run(.2f);
		Assert.Equal(4, stage(detail));

		// Going back and then cancelling the friend picker with null clears selectionCallback, and
		// the panel ends at stage 0.
		detail.goBack();
		detail.playWithInvitedPlayer();
		FriendsSelectionController.selectionCallback(null);
		Assert.Null(FriendsSelectionController.selectionCallback);
		Engine.Run(1.1f);
		Assert.Equal(0, stage(detail));

		// Accepting an invitation to Carl's existing room goes to stage 2 and then 4. As the
		// joining side, this player sends its ready message with host false and waits for the
		// countdown from the other side.
		other = PhotonNetwork.hostCreateRoom("inv", null, "Carl", false);
		nav.acceptInvitation(new Invitation { room = "inv", level = L });
		Assert.Equal(2, stage(detail));
		Engine.Run(.2f);
		Assert.Equal(4, stage(detail));
		Assert.Equal("Carl", text(detail, "coPlayerName"));
		detail.setReadyPressed();
		from(new mPlayerReadyRunnableMessage(true, true));
		Assert.Equal(new[] { false }, sent().OfType<mPlayerReadyRunnableMessage>().Select(m => (bool)get(m, "host")));
		Assert.Empty(sent().OfType<mStartCountdownRunnableMessage>());
		from(new mStartCountdownRunnableMessage());
		Assert.Equal(5, stage(detail));
	}

	[Fact]
	public void backLeavesTheRoomDisconnectResetsAndAFailedMatchGoesIdle()
	{
		// goBack steps back one level per press. During matching the stage stays 2. Once in the
		// room, a press leaves the room for stage 0, and a third press closes the panel.
		lobby();
		nav.showCoopDetail(L);
		detail.playWithRandomPlayer();
		Engine.Step(.02f);
		detail.goBack();
		Assert.Equal(2, stage(detail));
		Engine.Run(.5f);
		detail.goBack();
		Assert.Equal(0, stage(detail));
		Assert.False(PhotonNetwork.inRoom);
		detail.goBack();
		Assert.False(detail.gameObject.activeSelf);

		nav.showCoopDetail(L);
		detail.playWithRandomPlayer();
		Engine.Run(.5f);
		other = PhotonNetwork.hostJoin("Bob");
		Engine.Run(.2f);
		detail.setReadyPressed();
		from(new mPlayerReadyRunnableMessage(false, true));
		Engine.Step(.02f);
		Assert.Equal(5, stage(detail));
		// If the other player leaves during the countdown, the stage resets to 0, the name goes
		// back to "PLAYER", and no transition appears within five seconds.
		PhotonNetwork.hostLeave(other);
		Engine.Step(.02f);
		Assert.Equal(0, stage(detail));
		Assert.Equal("PLAYER", text(detail, "coPlayerName"));
		Assert.False(PhotonNetwork.inRoom);
		Engine.Run(5f);
		Assert.Null(Object.FindObjectOfType<mSceneTransitionAnimationController>());

		detail.playWithRandomPlayer();
		Engine.Run(.5f);
		// A dropped connection during matching also returns the panel to stage 0.
		PhotonNetwork.hostDropConnection();
		Engine.Run(.06f);
		Assert.Equal(0, stage(detail));
	}
}
