// Stands in for the PlayFab client SDK: the request and result models that the game uses.
using System;
using System.Collections.Generic;

namespace PlayFab.ClientModels
{
	/// <summary>
	/// LoginResult here carries only PlayFabId, while the SDK's LoginResult also carries
	/// SessionTicket and NewlyCreated. The other models here likewise carry fewer fields than the
	/// SDK's.
	/// </summary>
	public class LoginResult { public string PlayFabId; }
	public class LoginWithCustomIDRequest { public string CustomId; public bool? CreateAccount; }
	public class LoginWithEmailAddressRequest { public string Email; public string Password; }
	public class LoginWithGoogleAccountRequest { public string ServerAuthCode; public bool? CreateAccount; }
	public class LoginWithFacebookRequest { public string AccessToken; public bool? CreateAccount; }
	public class RegisterPlayFabUserRequest { public string Email; public string Password; public bool? RequireBothUsernameAndEmail; }
	public class RegisterPlayFabUserResult { public string PlayFabId; }
	public class LinkCustomIDRequest { public string CustomId; public bool? ForceLink; }
	public class LinkCustomIDResult { }
	public class LinkFacebookAccountRequest { public string AccessToken; public bool? ForceLink; }
	public class LinkFacebookAccountResult { }
	public class UpdateUserTitleDisplayNameRequest { public string DisplayName; }
	public class UpdateUserTitleDisplayNameResult { }
	public class GetAccountInfoRequest { public string PlayFabId; public string TitleDisplayName; }
	public class GetAccountInfoResult { public UserAccountInfo AccountInfo; }
	public class UserAccountInfo { public string PlayFabId; public DateTime Created; public UserTitleInfo TitleInfo; }
	public class UserTitleInfo { public string DisplayName; }
	public class GetPhotonAuthenticationTokenRequest { public string PhotonApplicationId; }
	public class GetPhotonAuthenticationTokenResult { public string PhotonCustomAuthenticationToken; }
	public class GetFriendsListRequest { public bool? IncludeFacebookFriends; public bool? IncludeSteamFriends; }
	public class GetFriendsListResult { public List<FriendInfo> Friends; }
	public class FriendInfo { public string FriendPlayFabId; public string TitleDisplayName; }
	public class AddFriendRequest { public string FriendPlayFabId; }
	public class AddFriendResult { }
	public class UpdatePlayerStatisticsRequest { public List<StatisticUpdate> Statistics; }
	public class UpdatePlayerStatisticsResult { }
	public class StatisticUpdate { public string StatisticName; public int Value; }
	public class ExecuteCloudScriptRequest { public string FunctionName; public object FunctionParameter; public bool? GeneratePlayStreamEvent; }
	public class ExecuteCloudScriptResult { public object FunctionResult; }
}
