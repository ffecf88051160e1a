/*
 * Per-level coop settings asset. It holds the build index that mCoopLevelsSettings matches on, the
 * name, the description, the level type, clone counts and rewards per star rating, a completion
 * reward, and a private multiline comments text.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Coop/Level")]
public class mCoopLevelSettings : ScriptableObject {
	public int buildIndex;

	public string levelName;

	public string levelDescription;

	public LevelType type;

	[Multiline]
	[SerializeField]
	private string comments;

	public int threeStarsCloneCount;

	public int twoStarsCloneCount;

	public int oneStarCloneCount;

	public int levelCompletionReward;

	public int threeStarsReward;

	public int twoStarsReward;

	public int oneStarReward;

	public enum LevelType {
		DEATHMATCH = 0,
		DESTROY_MACHINE = 1,
		DEFEND_MACHINE = 2,
		BOSS_FIGHT = 3
	}
}
