/*
 * Once initialise is called, the panel shows only while the player has no nickname. confirm sends
 * the typed name to the PlayFab manager, and the answer either hides the panel or shows why the
 * name was refused.
 */
using UnityEngine;
using UnityEngine.UI;

public class mNicknamePanelController : MonoBehaviour {

	public enum NicknameSettingResult { SUCCESS, TAKEN, NO_CONNECTION }

	[SerializeField]
	private InputField nicknameInput;
	[SerializeField]
	private Text messageText;

	public void initialise() {
		gameObject.SetActive(!Singleton<PlayfabManager>.Instance.hasNickname());
	}

	public void confirm() {
		Singleton<PlayfabManager>.Instance.setNickame(nicknameInput.text, nicknameSet);
	}

	private void nicknameSet(NicknameSettingResult result) {
		switch(result) {
		case NicknameSettingResult.SUCCESS:
			gameObject.SetActive(false);
			break;
		case NicknameSettingResult.TAKEN:
			messageText.text = "nickname is taken";
			break;
		case NicknameSettingResult.NO_CONNECTION:
			messageText.text = "no connection";
			break;
		}
	}
}
