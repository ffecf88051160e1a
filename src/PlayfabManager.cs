/*
 * Wraps the PlayFab client API for login, account linking, nicknames, friends, statistics,
 * referrals and cloud-script calls. Every login entry point stores its callback in loginAction and
 * shares loginSuccess and loginError. On success, onLogin waits for account info and a Photon
 * token, then reports success, raises onLoggedIn and starts save recovery and reward checks. An
 * email login that fails with AccountNotFound registers that address instead. While logged in,
 * Update sends a setOnline cloud call every 60 seconds of real time.
 */
using System.Collections;
using System.Collections.Generic;
using MovementEffects;
using Newtonsoft.Json;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;

public class PlayfabManager : Singleton<PlayfabManager> {
    /// <summary>
    /// Raised at the end of onLogin, right after the login callback.
    /// </summary>
    public System.Action onLoggedIn;
    private string playfabId;
    public string nickname;
    private string photonToken;
    private System.DateTime createdTime;
    /// <summary>
    /// Starts at -60 so the first Update while logged in sends the online update at once instead of
    /// waiting a full interval.
    /// </summary>
    private float lastOnlineUpdate = -60;
    private const float UPDATE_INTERVAL = 60;

    /// <summary>
    /// Holds the callback of the latest login call, and both loginError and onLogin report through
    /// it. A second login started before the first ends replaces it.
    /// </summary>
    private System.Action<bool, PlayFabErrorCode> loginAction;

    /// <summary>
    /// Kept from loginWithEmail so loginError can register an account with the same credentials.
    /// </summary>
    private string email;
    private string password;

    public void initialise() {

    }

    void Update() {
        // Uses realtimeSinceStartup, so time scaling does not delay it. With the last update at
        // 100, the next is sent once the clock passes 160.
        if(lastOnlineUpdate + UPDATE_INTERVAL < Time.realtimeSinceStartup && isLoggedIn()) {
            sendOnlineUpdate();
        }
    }

    private void sendOnlineUpdate() {
        // Stamped before the request, so a failed call waits a full interval before the next
        // attempt.
        lastOnlineUpdate = Time.realtimeSinceStartup;

        var request = new ExecuteCloudScriptRequest {
            FunctionName = "setOnline", // Arbitrary function name (must exist in your uploaded cloud.js file)
            FunctionParameter = new {
                
            } // The parameter provided to your function
        };
        PlayFabClientAPI.ExecuteCloudScript(request, (res) => {

            print("PLAYFAB ONLINE UPDATE SUCCESFUL");

        }, OnErrorShared);
    }
    /// <summary>
    /// Asks the getOnlineTime cloud function about another player and converts its result with
    /// Convert.ToUInt64. On error OnErrorShared only logs, and resultCallback is not called.
    /// </summary>
    public void getLastUserOnlineTime(string playerid, System.Action<ulong> resultCallback) {

        var request = new ExecuteCloudScriptRequest {
            FunctionName = "getOnlineTime", // Arbitrary function name (must exist in your uploaded cloud.js file)
            FunctionParameter = new {
                playerId = playerid
            } // The parameter provided to your function
        };
        PlayFabClientAPI.ExecuteCloudScript(request, (res) => {

            resultCallback(System.Convert.ToUInt64(res.FunctionResult));
        }, OnErrorShared);
    }

    /// <summary>
    /// Same pattern as getLastUserOnlineTime, reading the Skirmish score statistic of the given
    /// player.
    /// </summary>
    public void getUserRating(string playerid, System.Action<ulong> resultCallback) {

        var request = new ExecuteCloudScriptRequest {
            FunctionName = "getPlayerStatistic", // Arbitrary function name (must exist in your uploaded cloud.js file)
            FunctionParameter = new {
                playerId = playerid,
                statistic = "Skirmish score"
            }, // The parameter provided to your function
            GeneratePlayStreamEvent = true, // Optional - Shows this event in PlayStream
        };
        PlayFabClientAPI.ExecuteCloudScript(request, (res) => {

            resultCallback(System.Convert.ToUInt64(res.FunctionResult));
        }, OnErrorShared);
    }

    public bool isLoggedIn() {
        return PlayFabClientAPI.IsClientLoggedIn();
    }

    /// <summary>
    /// Ready also needs the Photon token, which is only assigned during onLogin.
    /// </summary>
    public bool isLoggedInAndReady() {
        return PlayFabClientAPI.IsClientLoggedIn() && photonToken != null;
    }

    public string getPlayfabId() {
        return playfabId;
    }

    public string getPhotonToken() {
        return photonToken;
    }

    public bool hasNickname() {
        // Names of length 0 or 1 count as missing, so a one-character name is treated like null.
        return nickname != null && nickname.Length > 1;
    }

    public string getNickname() {
        return nickname;
    }

    public void setNickame(string nickname, System.Action<mNicknamePanelController.NicknameSettingResult> callback) {
        StartCoroutine(setNicknameRoutine(nickname, callback));
    }

    /// <summary>
    /// Polls every half second of real time until a callback fills result or error, then maps the
    /// outcome to a panel result.
    /// </summary>
    private IEnumerator setNicknameRoutine(string nickname, System.Action<mNicknamePanelController.NicknameSettingResult> callback) {

        Debug.Log("Settings user nickname - " + nickname);

        UpdateUserTitleDisplayNameRequest request = new UpdateUserTitleDisplayNameRequest();
        request.DisplayName = nickname;
        UpdateUserTitleDisplayNameResult result = null;
        PlayFabError error = null;

        PlayFabClientAPI.UpdateUserTitleDisplayName(request, (res) => { result = res; }, (err) => { error = err; });

        while(result == null && error == null) {
            yield return new WaitForSecondsRealtime(0.5f);
        }

        if (error != null) {
            Debug.Log("Settings user nickname error " + error.Error);
            // NameNotAvailable, ProfaneDisplayName and UsernameNotAvailable report TAKEN.
            // InvalidPartnerResponse and any other code report NO_CONNECTION.
            switch (error.Error) {
                case PlayFabErrorCode.NameNotAvailable:
                    callback(mNicknamePanelController.NicknameSettingResult.TAKEN);
                    break;
                case PlayFabErrorCode.InvalidPartnerResponse:
                    callback(mNicknamePanelController.NicknameSettingResult.NO_CONNECTION);
                    break;
                case PlayFabErrorCode.ProfaneDisplayName:
                    callback(mNicknamePanelController.NicknameSettingResult.TAKEN);
                    break;
                case PlayFabErrorCode.UsernameNotAvailable:
                    callback(mNicknamePanelController.NicknameSettingResult.TAKEN);
                    break;
                default:
                    callback(mNicknamePanelController.NicknameSettingResult.NO_CONNECTION);
                    break;
            }
        } else {
            Debug.Log("Settings user nickname success");
            // The local nickname changes only after the server has accepted it.
            this.nickname = nickname;
            callback(mNicknamePanelController.NicknameSettingResult.SUCCESS);
        }
    }

    public void loginWithDevice(string customId, System.Action<bool, PlayFabErrorCode> callback) {
        Debug.Log("Logging into account with customId");
        LoginWithCustomIDRequest request = new LoginWithCustomIDRequest();
        // With CreateAccount set, an unknown custom id creates a new account instead of failing.
        request.CreateAccount = true;
        request.CustomId = customId;
        loginAction = callback;
        PlayFabClientAPI.LoginWithCustomID(request, loginSuccess, loginError);
    }

    public void linkDeviceId(string customId, System.Action<bool> callback) {
        // ForceLink moves the custom id to this account even if another account holds it. The
        // callback only says whether the call succeeded.
        PlayFabClientAPI.LinkCustomID(new LinkCustomIDRequest() {
            CustomId = customId,
            ForceLink = true
        }, res => {
            callback(true);
        }, err => {
            callback(false);
        });
    }

    public void loginWithSocial(System.Action<bool, PlayFabErrorCode> callback) {
        loginAction = callback;
        Debug.Log("Logging into account with google");

        // Uses the server auth code from mGPGSManager and creates the account on first login.
        PlayFabClientAPI.LoginWithGoogleAccount(new LoginWithGoogleAccountRequest() {
            CreateAccount = true,
            ServerAuthCode = Singleton<mGPGSManager>.Instance.getAuthCode()
        }, loginSuccess, loginError);
    }

    /// <summary>
    /// Unlike the other logins this creates no account. The credentials are kept so loginError can
    /// register them when the account is not found.
    /// </summary>
    public void loginWithEmail(string mail, string password, System.Action<bool, PlayFabErrorCode> loginAction) {

        LoginWithEmailAddressRequest request = new LoginWithEmailAddressRequest();
        request.Email = mail;
        request.Password = password;

        this.email = mail;
        this.password = password;

        this.loginAction = loginAction;
        PlayFabClientAPI.LoginWithEmailAddress(request, loginSuccess, loginError);
    }

    private void registerWithEmail(string mail, string password) {
        // Success goes through registerSuccess into the same onLogin sequence as a normal login,
        // and failures go through loginError.
        PlayFabClientAPI.RegisterPlayFabUser(new RegisterPlayFabUserRequest() {
            RequireBothUsernameAndEmail = false,
            Email = mail,
            Password = password
        }, registerSuccess, loginError);
    }

    public void loginWithFacebook(string token, System.Action<bool, PlayFabErrorCode> loginAction) {
        LoginWithFacebookRequest request = new LoginWithFacebookRequest();
        request.AccessToken = token;
        request.CreateAccount = true;

        this.loginAction = loginAction;

        PlayFabClientAPI.LoginWithFacebook(request, loginSuccess, loginError);
    }

    public void linkFacebookToAccount(string token, System.Action<AccountManager.FacebookLinkResult> callback) {
        // After a successful link the friend list is refreshed through AccountManager. Every error
        // is reported as NO_CONNECTION.
        PlayFabClientAPI.LinkFacebookAccount(new LinkFacebookAccountRequest() {
            AccessToken = token,
            ForceLink = true
        }, result => {
            Singleton<AccountManager>.Instance.actualiseFriends();
            callback(AccountManager.FacebookLinkResult.SUCCES);
        }, err => {
            callback(AccountManager.FacebookLinkResult.NO_CONNECTION);
        });
    }

    private void registerSuccess(RegisterPlayFabUserResult result) {
        // onLogin needs this id to request account info.
        playfabId = result.PlayFabId;
        print("PLAYFAB REGISTERED IN " + result.PlayFabId);
        ToastMessageManager.showMessage("Account created");

        StartCoroutine(onLogin());
    }

    private void loginSuccess(LoginResult result) {
        playfabId = result.PlayFabId;
        StartCoroutine(onLogin());
    }

    /// <summary>
    /// Starts both requests at once and checks each frame until both have finished. Each handler
    /// sets its flag before processing, so an error still ends the wait.
    /// </summary>
    private IEnumerator onLogin() {
        
        bool accountInfoDone = false;
        PlayFabClientAPI.GetAccountInfo(new GetAccountInfoRequest() {
            PlayFabId = playfabId
        }, result => {
            accountInfoDone = true;
            accountInfoResult(result);
        }, error => {
            accountInfoDone = true;
            OnPlayFabError(error);
        });

        bool pohotonTokenDone = false;
        PlayFabClientAPI.GetPhotonAuthenticationToken(new GetPhotonAuthenticationTokenRequest() {
            PhotonApplicationId = "YOUR_PHOTON_APP_ID"
        }, result => {
            pohotonTokenDone = true;
            OnPhotonAuthenticationSuccess(result);
        }, error => {
            pohotonTokenDone = true;
            OnPlayFabError(error);
        });

        while (true) {
            yield return null;
            if (accountInfoDone && pohotonTokenDone) {
                break;
            }
        }

        // On success the second argument is always EventNotFound, so only the bool marks success.
        loginAction(true, PlayFabErrorCode.EventNotFound);
        if (onLoggedIn != null) {
            onLoggedIn();
        }

        // Save recovery and reward checks run after the onLoggedIn subscribers, such as the
        // currency check.
        Singleton<mGameSavingManager>.Instance.doRecover();
        Singleton<PlayerRewardingManager>.Instance.checkForRewards();
    }

    private void accountInfoResult(GetAccountInfoResult result) {
        print("logged username - " + result.AccountInfo.TitleInfo.DisplayName);
        createdTime = result.AccountInfo.Created;
        // Stored as received, so an account without a title display name leaves nickname null and
        // hasNickname false.
        nickname = result.AccountInfo.TitleInfo.DisplayName;
    }

    private void OnPhotonAuthenticationSuccess(GetPhotonAuthenticationTokenResult result) {
        print("PHOTON TOKEN RECEIVED");
        photonToken = result.PhotonCustomAuthenticationToken;
    }

    private void loginError(PlayFabError error) {
        // Only loginWithEmail sets email, so only that path falls back to registration.
        // loginAction is then reached through registerSuccess and onLogin.
        if (error.Error == PlayFabErrorCode.AccountNotFound && email != null) {
            registerWithEmail(email, password);
            return;
        }
        loginAction(false, error.Error);
        print("PLAYFAB LOGIN FAILED " + error.ErrorMessage);
    }

    public System.DateTime getCreatedTime() {
        return createdTime;
    }

    /// <summary>
    /// Used by onLogin's error handlers, after the matching done flag is already set.
    /// </summary>
    private void OnPlayFabError(PlayFabError error) {
        throw new System.Exception(error.ErrorMessage);
    }

    public void registerReferral(string inviterId, string advertisingId) {
        var request = new ExecuteCloudScriptRequest {
            FunctionName = "registerReferral", // Arbitrary function name (must exist in your uploaded cloud.js file)
            FunctionParameter = new {
                inviterId = inviterId,
                advertisingId = advertisingId
            }, // The parameter provided to your function
            GeneratePlayStreamEvent = true, // Optional - Shows this event in PlayStream
        };
        PlayFabClientAPI.ExecuteCloudScript(request, (res) => { }, OnErrorShared);
    }

    public void getReferredCount(System.Action<int> resultCallback) {
        var request = new ExecuteCloudScriptRequest {
            FunctionName = "getReferredCount", // Arbitrary function name (must exist in your uploaded cloud.js file)
        };
        PlayFabClientAPI.ExecuteCloudScript(request, (result) => {

            // The cloud result is read as a string and parsed with int.Parse.
            resultCallback(int.Parse(result.FunctionResult as string));

        }, OnErrorShared);
    }

    public void getFriendList(System.Action<List<FriendInfo>> callback) {
        StartCoroutine(getFriendsRoutine(callback));
    }

    /// <summary>
    /// Includes Facebook friends but not Steam ones. Polls every 0.2 seconds and passes null on
    /// error, so null means failure to the caller.
    /// </summary>
    private IEnumerator getFriendsRoutine(System.Action<List<FriendInfo>> callback) {

        GetFriendsListRequest request = new GetFriendsListRequest();
        request.IncludeFacebookFriends = true;
        request.IncludeSteamFriends = false;

        GetFriendsListResult result = null;
        PlayFabError error = null;

        PlayFabClientAPI.GetFriendsList(request, (res) => { result = res; }, (err) => { error = err; });

        while(result == null && error == null) {
            yield return new WaitForSecondsRealtime(0.2f);
        }

        if(error != null) {
            callback(null);
        } else {
            callback(result.Friends);
        }
    }

    public void addFriend(string id, System.Action<bool> callback) {
        PlayFabClientAPI.AddFriend(new AddFriendRequest() {
            FriendPlayFabId = id
        }, result => {
            callback(true);
        }, error => {
            callback(false);
        });
    }

    public void getMultiplayerInvites(System.Action<List<Invitation>> resultCallback) {
        var request = new ExecuteCloudScriptRequest {
            FunctionName = "getMultiplayerInvites", // Arbitrary function name (must exist in your uploaded cloud.js file)
            FunctionParameter = new {
                
            }, // The parameter provided to your function
        };
        PlayFabClientAPI.ExecuteCloudScript(request, (response) => {
            // Expects a JSON object whose invites array fills the Invitations wrapper, since
            // JsonUtility reads into a class rather than a bare list.
            resultCallback(JsonUtility.FromJson<Invitations>((string)response.FunctionResult).invites);
        }, OnErrorShared);
    }

    public void invitePlayerToMultiMatch(string invitedId, int levelid, string roomName) {
        var request = new ExecuteCloudScriptRequest {
            FunctionName = "inviteToMultiplayerMatch", // Arbitrary function name (must exist in your uploaded cloud.js file)
            FunctionParameter = new {
                playerId = invitedId,
                level = levelid,
                room = roomName
            }, // The parameter provided to your function
            GeneratePlayStreamEvent = true, // Optional - Shows this event in PlayStream
        };
        // inviteResponse ignores the result, so only errors are seen, through OnErrorShared.
        PlayFabClientAPI.ExecuteCloudScript(request, inviteResponse, OnErrorShared);
    }

    private void inviteResponse(ExecuteCloudScriptResult result) {

    }

    private void OnErrorShared(PlayFabError error) {
        print("Tak se to dojebalo - " + error.ErrorDetails + " - " + error.ErrorMessage);
    }

    public void setStatistic(string name, int value, System.Action successCallback = null) {
        // When not logged in the update is skipped and successCallback is not called.
        if (isLoggedIn()) {
            var request = new UpdatePlayerStatisticsRequest {
                Statistics = new List<StatisticUpdate>
                {
                new StatisticUpdate {StatisticName = name, Value = value}
                }
            };
            PlayFabClientAPI.UpdatePlayerStatistics(request, result => {
                if(successCallback != null) {
                    successCallback();
                }
            },
            null);
        }
    }

    public void findPlayers(string query, System.Action<UserAccountInfo> callback) {
        StartCoroutine(findPlayersRoutine(query, callback));
    }

    /// <summary>
    /// Looks up one account by its title display name. The callback receives null when the lookup
    /// fails.
    /// </summary>
    private IEnumerator findPlayersRoutine(string query, System.Action<UserAccountInfo> callback) {

        UserAccountInfo foundPlayer = null;
        bool done = false;
        PlayFabClientAPI.GetAccountInfo(new GetAccountInfoRequest() {
            TitleDisplayName = query
        }, res => {
            foundPlayer = res.AccountInfo;
            done = true;
        }, err => {
            done = true;
        });

        while (!done) {
            yield return new WaitForSecondsRealtime(0.1f);
        }

        callback(foundPlayer);
    }

    /// <summary>
    /// Calls the stopUser cloud function with a fixed reason and ignores its result.
    /// </summary>
    public void banYourself() {
        var request = new ExecuteCloudScriptRequest {
            FunctionName = "stopUser", // Arbitrary function name (must exist in your uploaded cloud.js file)
            FunctionParameter = new {
                reason = "cheating is not cool."
            } // The parameter provided to your function
        };
        PlayFabClientAPI.ExecuteCloudScript(request, (response) => {
            
        }, OnErrorShared);
    }

    /// <summary>
    /// Serializable wrapper that JsonUtility fills from the getMultiplayerInvites result.
    /// </summary>
    [System.Serializable]
    public class Invitations {
        public List<Invitation> invites;
    }

}
