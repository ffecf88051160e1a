/*
 * On start, shows the objective text that matches the current co-op level type. Any other type
 * leaves the text as it was set in the scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class mObjectivePanelController : MonoBehaviour {
    [SerializeField]
    Text objectiveText;


    // Use this for initialization
    void Start () {
	switch (mCoopLevelsSettings.getCurrentLevelSettings().type) {
            case mCoopLevelSettings.LevelType.DEATHMATCH:
                objectiveText.text = "Kill all the enemy clones!";
                break;
            case mCoopLevelSettings.LevelType.DESTROY_MACHINE:
                objectiveText.text = "Destroy the enemy cloning machine!";
                break;
            case mCoopLevelSettings.LevelType.DEFEND_MACHINE:
                objectiveText.text = "Defend the cloning machine!";
                break;
            case mCoopLevelSettings.LevelType.BOSS_FIGHT:
                objectiveText.text = "Defeat the boss!";
                break;
        }
	}
}
