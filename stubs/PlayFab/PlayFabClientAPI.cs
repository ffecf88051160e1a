// Stands in for the PlayFab client SDK: each call goes to the in-memory game server (PlayFabServer) and answers on a later frame.
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using PlayFab.ClientModels;

namespace PlayFab
{
	public enum PlayFabErrorCode
	{
		EventNotFound, ConnectionError, InvalidParams, NotAuthenticated, AccountNotFound, AccountBanned,
		InvalidEmailOrPassword, EmailAddressNotAvailable, UsernameNotAvailable, NameNotAvailable,
		ProfaneDisplayName, InvalidPartnerResponse, LinkedAccountAlreadyClaimed, UsersAlreadyFriends,
		CloudScriptNotFound
	}

	public class PlayFabError
	{
		public PlayFabErrorCode Error;
		public string ErrorMessage;
		public Dictionary<string, List<string>> ErrorDetails;
	}

	public static class PlayFabClientAPI
	{
		static void call<T>(Func<T> serve, Action<T> resultCallback, Action<PlayFabError> errorCallback, bool needsLogin = true)
		{
			UnityEngine.Engine.Later(() => {
				T result = default(T);
				PlayFabError error = null;
				try {
					if (!PlayFabServer.online) throw PlayFabServer.fail(PlayFabErrorCode.ConnectionError, "Cannot reach the PlayFab server");
					if (needsLogin) PlayFabServer.me();
					result = serve();
				} catch (PlayFabServer.Failure f) {
					error = f.error;
				}
				if (error == null) { if (resultCallback != null) resultCallback(result); }
				else if (errorCallback != null) errorCallback(error);
			});
		}

		static LoginResult login(string kind, string key, bool? create)
		{
			return new LoginResult { PlayFabId = PlayFabServer.login(kind, key, create == true).id };
		}

		public static bool IsClientLoggedIn() { return PlayFabServer.currentId != null; }

		/// <summary>
		/// customData is ignored by every call in this stub, while the SDK hands it back on the
		/// result's CustomData.
		/// </summary>
		public static void LoginWithCustomID(LoginWithCustomIDRequest request, Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
		{
			call(() => login("custom", request.CustomId, request.CreateAccount), resultCallback, errorCallback, false);
		}

		public static void LoginWithGoogleAccount(LoginWithGoogleAccountRequest request, Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
		{
			call(() => login("google", request.ServerAuthCode, request.CreateAccount), resultCallback, errorCallback, false);
		}

		public static void LoginWithFacebook(LoginWithFacebookRequest request, Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
		{
			call(() => login("facebook", request.AccessToken, request.CreateAccount), resultCallback, errorCallback, false);
		}

		public static void LoginWithEmailAddress(LoginWithEmailAddressRequest request, Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
		{
			call(() => {
				PlayFabServer.Account a = PlayFabServer.find("email", request.Email);
				if (a == null) throw PlayFabServer.fail(PlayFabErrorCode.AccountNotFound, "User not found");
				if (a.password != request.Password) throw PlayFabServer.fail(PlayFabErrorCode.InvalidEmailOrPassword, "Invalid email address or password");
				return login("email", request.Email, false);
			}, resultCallback, errorCallback, false);
		}

		/// <summary>
		/// RequireBothUsernameAndEmail is ignored and no username is ever asked for. PlayFab treats
		/// a missing flag as true and then demands a username as well.
		/// </summary>
		public static void RegisterPlayFabUser(RegisterPlayFabUserRequest request, Action<RegisterPlayFabUserResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
		{
			call(() => {
				if (string.IsNullOrEmpty(request.Email) || string.IsNullOrEmpty(request.Password)) throw PlayFabServer.fail(PlayFabErrorCode.InvalidParams, "Email and password are required");
				if (PlayFabServer.find("email", request.Email) != null) throw PlayFabServer.fail(PlayFabErrorCode.EmailAddressNotAvailable, "Email address not available");
				PlayFabServer.Account a = PlayFabServer.login("email", request.Email, true);
				a.password = request.Password;
				return new RegisterPlayFabUserResult { PlayFabId = a.id };
			}, resultCallback, errorCallback, false);
		}

		public static void LinkCustomID(LinkCustomIDRequest request, Action<LinkCustomIDResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
		{
			call(() => { PlayFabServer.link("custom", request.CustomId, request.ForceLink == true); return new LinkCustomIDResult(); }, resultCallback, errorCallback);
		}

		public static void LinkFacebookAccount(LinkFacebookAccountRequest request, Action<LinkFacebookAccountResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
		{
			call(() => { PlayFabServer.link("facebook", request.AccessToken, request.ForceLink == true); return new LinkFacebookAccountResult(); }, resultCallback, errorCallback);
		}

		public static void UpdateUserTitleDisplayName(UpdateUserTitleDisplayNameRequest request, Action<UpdateUserTitleDisplayNameResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
		{
			call(() => {
				// Only an empty name is refused here, while PlayFab also requires a display name
				// to be 3 to 25 characters long.
				if (string.IsNullOrEmpty(request.DisplayName)) throw PlayFabServer.fail(PlayFabErrorCode.InvalidParams, "Display name is required");
				PlayFabServer.Account other = PlayFabServer.byName(request.DisplayName);
				if (other != null && other != PlayFabServer.me()) throw PlayFabServer.fail(PlayFabErrorCode.NameNotAvailable, "Name not available");
				PlayFabServer.me().displayName = request.DisplayName;
				return new UpdateUserTitleDisplayNameResult();
			}, resultCallback, errorCallback);
		}

		public static void GetAccountInfo(GetAccountInfoRequest request, Action<GetAccountInfoResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
		{
			call(() => {
				PlayFabServer.Account a = request.PlayFabId != null ? PlayFabServer.account(request.PlayFabId)
					: request.TitleDisplayName != null ? PlayFabServer.byName(request.TitleDisplayName) : PlayFabServer.me();
				if (a == null) throw PlayFabServer.fail(PlayFabErrorCode.AccountNotFound, "User not found");
				return new GetAccountInfoResult { AccountInfo = new UserAccountInfo { PlayFabId = a.id, Created = a.created, TitleInfo = new UserTitleInfo { DisplayName = a.displayName } } };
			}, resultCallback, errorCallback);
		}

		/// <summary>
		/// PhotonApplicationId is ignored. Each call replaces the account's token with a new random
		/// GUID written as 32 hex digits.
		/// </summary>
		public static void GetPhotonAuthenticationToken(GetPhotonAuthenticationTokenRequest request, Action<GetPhotonAuthenticationTokenResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
		{
			call(() => {
				PlayFabServer.me().photonToken = Guid.NewGuid().ToString("N");
				return new GetPhotonAuthenticationTokenResult { PhotonCustomAuthenticationToken = PlayFabServer.me().photonToken };
			}, resultCallback, errorCallback);
		}

		public static void GetFriendsList(GetFriendsListRequest request, Action<GetFriendsListResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
		{
			call(() => new GetFriendsListResult {
				Friends = PlayFabServer.me().friends.ConvertAll(id => new FriendInfo { FriendPlayFabId = id, TitleDisplayName = PlayFabServer.account(id).displayName })
			}, resultCallback, errorCallback);
		}

		public static void AddFriend(AddFriendRequest request, Action<AddFriendResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
		{
			call(() => {
				if (PlayFabServer.account(request.FriendPlayFabId) == null) throw PlayFabServer.fail(PlayFabErrorCode.AccountNotFound, "User not found");
				if (PlayFabServer.me().friends.Contains(request.FriendPlayFabId)) throw PlayFabServer.fail(PlayFabErrorCode.UsersAlreadyFriends, "Users are already friends");
				PlayFabServer.me().friends.Add(request.FriendPlayFabId);
				return new AddFriendResult();
			}, resultCallback, errorCallback);
		}

		/// <summary>
		/// Every statistic is accepted here, while PlayFab refuses client-posted statistics unless
		/// the title's settings allow them.
		/// </summary>
		public static void UpdatePlayerStatistics(UpdatePlayerStatisticsRequest request, Action<UpdatePlayerStatisticsResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
		{
			call(() => {
				foreach (StatisticUpdate s in request.Statistics) PlayFabServer.me().statistics[s.StatisticName] = s.Value;
				return new UpdatePlayerStatisticsResult();
			}, resultCallback, errorCallback);
		}

		public static void ExecuteCloudScript(ExecuteCloudScriptRequest request, Action<ExecuteCloudScriptResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
		{
			// The function's result travels as JSON, so a number comes back as a long or a double.
			call(() => new ExecuteCloudScriptResult { FunctionResult = JsonConvert.DeserializeObject(JsonConvert.SerializeObject(PlayFabServer.run(request.FunctionName, request.FunctionParameter))) }, resultCallback, errorCallback);
		}
	}
}
