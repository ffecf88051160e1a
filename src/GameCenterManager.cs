/*
 * Runs Unity's Social local-user login for Game Center. login clears state, and the authenticate
 * callback then marks the manager initialised, storing the user id only on success. hasAuthCode,
 * isLoggedIn and getPlayerAuthCode all read that stored id.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.SocialPlatforms.GameCenter;

public class GameCenterManager : Singleton<GameCenterManager> {

    private bool initialised = false;
    private string playerId = null;

    public void initialise() {
        GameCenterPlatform.ShowDefaultAchievementCompletionBanner(true);
        login();
    }

    public void login() {
        initialised = false;
        playerId = null;
        Social.localUser.Authenticate((bool success) => {
            initialised = true;
            if (success) {
                playerId = Social.localUser.id;
            }
        });
    }

    public bool hasAuthCode() {
        return playerId != null;
    }

    public string getPlayerAuthCode() {
        return playerId;
    }

    public bool isInitialised() {
        return initialised;
    }

    public bool isLoggedIn() {
        return hasAuthCode();
    }

    public void logout() {
        playerId = null;
    }
}
