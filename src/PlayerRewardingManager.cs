/// <summary>
/// Pays referral rewards: fetches the referred count, and if it exceeds the stored rewarded count,
/// pays 100 coins per new referral, stores the new count so none is paid twice, and shows a coins
/// dialog; 5 referred with 3 rewarded gives 200.
/// </summary>
public class PlayerRewardingManager : Singleton<PlayerRewardingManager>
{
	private const string REWARDED_REFERRALS = "rwrdrfrls";
	private const int REFERRAL_REWARD = 100;

	public void checkForRewards()
	{
		Singleton<PlayfabManager>.Instance.getReferredCount(referredCount =>
		{
			PersistedValue rewarded = PersistedValue.getPersistedValue(REWARDED_REFERRALS, 0, true);
			if (referredCount > rewarded.getValue())
			{
				int reward = (referredCount - rewarded.getValue()) * REFERRAL_REWARD;
				rewarded.setValue(referredCount);
				CurrencyManager.AddMoney(reward);
				mCoinsEarnedDialogController.show(reward, "Thank you for inviting your friends.");
			}
		});
	}
}
