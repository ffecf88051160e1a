/*
 * Asset supplying per-turn coins: a flat 200, or 150 + 100 × round for attackers (round 2 gives
 * 350).
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Base/LevelSettings")]
public class BaseLevelSetting : ScriptableObject
{
    public int getcoinsPerTurn() {
        return 200;
    }

    public int getcoinsPerTurnAttacker(int round)
    {
        return 150 + round * 100;
    }
}
