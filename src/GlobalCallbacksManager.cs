/*
 * Shared hub of public delegate fields that gameplay raises and other systems subscribe to, such
 * as HeroItemDiscoverStrategy. The helper methods raise a field only when it has listeners.
 */
using System;
using System.Collections.Generic;

public class GlobalCallbacksManager : Singleton<GlobalCallbacksManager>
{
	public Action<int> onSingleplayerGameStarted;
	/// <summary>
	/// Passes the level id, the unit id of each clone used, and the completion time in seconds.
	/// </summary>
	public Action<int, List<int>, float> onSingleplayerGameCompleted;
	public Action<int> onSingleplayerEnemyKilled;
	public Action onMissionSelectOpened;

	public Action<mCoopLevelSettings> onRandomCoopSearchStarted;
	public Action<mCoopLevelSettings> onInviteCoopStarted;
	public Action<int> onCoopInvitationAccepted;
	public Action<int, bool> onCoopGameStarted;
	public Action<int> onCoopEnemyKilled;

	public Action<bool, bool> onSkirmishMissionAwake;
	public Action<int, int> onMultiplayerUnitSelected;

	public Action<int, string, int> onHeroItemPurchased;
	public Action<int, bool> onHeroItemDetailShown;
	public Action<int, int, int> onUnitUpgradedShop;

	public void randomCoopSearchStarted(mCoopLevelSettings level)
	{
		if (onRandomCoopSearchStarted != null)
			onRandomCoopSearchStarted(level);
	}

	public void inviteCoopStarted(mCoopLevelSettings level)
	{
		if (onInviteCoopStarted != null)
			onInviteCoopStarted(level);
	}

	public void coopGameStarted(int levelId, bool randomCoplayer)
	{
		if (onCoopGameStarted != null)
			onCoopGameStarted(levelId, randomCoplayer);
	}

	/// <summary>
	/// The price is dropped; only the unit id reaches mBoughtItemsManager.onUnitPurchased.
	/// </summary>
	public void unitPurchased(int unitId, int price)
	{
		if (mBoughtItemsManager.onUnitPurchased != null)
			mBoughtItemsManager.onUnitPurchased(unitId);
	}

	/// <summary>
	/// Forwards to the static event on mUserProgressManager rather than to a field here.
	/// </summary>
	public void multiplayerUnlocked()
	{
		if (mUserProgressManager.onMultiplayerUnlocked != null)
			mUserProgressManager.onMultiplayerUnlocked();
	}
}
