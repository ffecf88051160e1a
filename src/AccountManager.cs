/*
 * Caches the signed-in player's friend list. actualiseFriends asks PlayfabManager for friends,
 * keeps the result only when it is not null, and raises onFriendsActualised either way. getFriends
 * returns the cached list.
 */
using System.Collections.Generic;
using PlayFab.ClientModels;

public class AccountManager : Singleton<AccountManager> {

	public enum FacebookLinkResult { SUCCES, NO_CONNECTION }

	public static System.Action onFriendsActualised;

	private List<FriendInfo> friends = new List<FriendInfo>();

	public bool isUserLoggedIn() {
		return Singleton<PlayfabManager>.Instance.isLoggedIn();
	}

	public void actualiseFriends() {
		Singleton<PlayfabManager>.Instance.getFriendList(result => {
			if(result != null) {
				friends = result;
			}
			if(onFriendsActualised != null) {
				onFriendsActualised();
			}
		});
	}

	public List<FriendInfo> getFriends() {
		return friends;
	}
}
