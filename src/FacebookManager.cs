// Stand-in for the game's Facebook sign-in and sharing (no Facebook SDK here): not logged in unless the host sets hostAccessToken.
using System;
using System.Collections;

public class FacebookManager : Singleton<FacebookManager> {

	public static string hostAccessToken;

	private string accessToken;

	public bool isLoggedIn() {
		return accessToken != null;
	}

	public void tryLogin(Action<bool, string> callback) {
		StartCoroutine(loginRoutine(callback));
	}

	private IEnumerator loginRoutine(Action<bool, string> callback) {
		yield return null;
		accessToken = hostAccessToken;
		callback(accessToken != null, accessToken);
	}

	public void shareGame(Action shared) {
		StartCoroutine(shareRoutine(shared));
	}

	private IEnumerator shareRoutine(Action shared) {
		yield return null;
		if(isLoggedIn()) {
			shared();
		}
	}
}
