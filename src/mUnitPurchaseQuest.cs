/*
 * Quest counting unit purchases while tracked; the purchased id is ignored, so every purchase adds
 * one.
 */
using UnityEngine;

[CreateAssetMenu(fileName="Deal", menuName="Quest/Unit purchase")]
public class mUnitPurchaseQuest : mQuest
{
	public override void startTracking(System.Action onCompleted)
    {
		base.startTracking(onCompleted);

        mBoughtItemsManager.onUnitPurchased += unitBought;
    }

	public override void stopTracking()
    {
		base.stopTracking();
		
		mBoughtItemsManager.onUnitPurchased -= unitBought;
    }

	private void unitBought(int id)
    {
		incrementProgress();
    }
}
