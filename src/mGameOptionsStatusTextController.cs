/*
 * On start, fills two labels with the co-player's nickname and the current co-op level's name.
 * Both sources must already be set up.
 */
using UnityEngine;
using UnityEngine.UI;

public class mGameOptionsStatusTextController : MonoBehaviour {

	[SerializeField] Text playerNameText;
	[SerializeField] Text levelNameText;
	
	void Start () {
		string coplayerName = ConnectionController.getInstance().getCoplayer().getNickname();
		string levelName = mCoopLevelsSettings.getCurrentLevelSettings().levelName;
		playerNameText.text = coplayerName;
		levelNameText.text = levelName;
	}
}
