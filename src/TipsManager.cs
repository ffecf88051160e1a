/*
 * Scene-wide access point that activates and starts tips for show rooms, coin missions and enemy
 * mortars.
 */
using UnityEngine;

public class TipsManager : MonoBehaviour
{
	public static TipsManager instance;

	[SerializeField]
	private TipManager coinsMissionTip;
	[SerializeField]
	private TipManager enemyMortarTip;
	[SerializeField]
	private TipManager[] showRoomTips;

	private void Awake()
	{
		instance = this;
	}

	public void ShowRoomStarted(int soldierId)
	{
		// Soldier ids start at 1, so id 1 reads the first entry; a null slot shows no tip.
		if (showRoomTips[soldierId - 1] != null)
		{
			showTip(showRoomTips[soldierId - 1]);
		}
	}

	public void showCoinsMissionInfo()
	{
		showTip(coinsMissionTip);
	}

	public void showShowEnemyMortarInfo()
	{
		showTip(enemyMortarTip);
	}

	private void showTip(TipManager tip)
	{
		tip.gameObject.SetActive(true);
		tip.StartTip();
	}
}
