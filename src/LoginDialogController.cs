/*
 * Shows the dialog while logging in by device identifier, retrying every two unscaled seconds
 * until a login succeeds, then hides it.
 */
using System.Collections;
using UnityEngine;

public class LoginDialogController : MonoBehaviour {

	private const float RETRY_DELAY = 2;

	public IEnumerator createAccount() {
		gameObject.SetActive(true);
		bool success = false;
		while(!success) {
			bool done = false;
			Singleton<PlayfabManager>.Instance.loginWithDevice(SystemInfo.deviceUniqueIdentifier, (ok, error) => {
				success = ok;
				done = true;
			});
			// The login callback can arrive later, so the coroutine waits frame by frame for it.
			while(!done) {
				yield return null;
			}
			if(!success) {
				yield return new WaitForSecondsRealtime(RETRY_DELAY);
			}
		}
		gameObject.SetActive(false);
	}
}
