using UnityEngine;

public class TipsManager : MonoBehaviour
{
	private const string ENEMY_MORTAR_TIP_SHOWN = "nmmrtrtp";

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
		PersistedValue shown = PersistedValue.getPersistedValue(ENEMY_MORTAR_TIP_SHOWN, 0, true);
		if (!shown.getBool())
		{
			shown.setBool(true);
			showTip(enemyMortarTip);
		}
	}

	private void showTip(TipManager tip)
	{
		tip.gameObject.SetActive(true);
		tip.StartTip();
	}
}
