/*
 * Grants a one-time coin reward for sharing the game. A persisted flag, loaded in Awake, hides the
 * button once it is set. A click shares when logged in; otherwise it only tries to log in with an
 * empty callback, so sharing needs another click.
 */
using UnityEngine;

public class FacebookShareButtonController : MonoBehaviour {

	[SerializeField]
	private int reward;

	private PersistedValue alreadyShared;

	private void Awake() {
		alreadyShared = PersistedValue.getPersistedValue("uzsernlfb", 0, true);
		Start ();
	}

	// Use this for initialization
	private void Start () {
		if(alreadyShared.getBool()) {
			gameObject.SetActive(false);
		}
	}

	public void clicked() {
		if(Singleton<FacebookManager>.Instance.isLoggedIn()) {
			Singleton<FacebookManager>.Instance.shareGame(rewardPlayer);
		} else {
			Singleton<FacebookManager>.Instance.tryLogin((bool a, string b) => { });
		}
	}

	private void rewardPlayer() {
		CurrencyManager.AddMoney(reward);
		mCoinsEarnedDialogController.show(reward, "Thank you for sharing us.");
		alreadyShared.setBool(true);
		// Re-runs the flag check so the button hides right after the reward.
		Start();
	}

}
