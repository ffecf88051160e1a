/*
 * Quest asset completed by buying any hero item. It is offered only after the hero is unlocked,
 * and once a purchase has been seen a persisted flag keeps it from being offered again.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Mission", menuName = "Quest/Purchase hero item")]
public class HeroItemPurchaseQuest : mQuest
{
    private const string QUEST_ALREADY_COMPLETED = "yui31";
    public override void startTracking(System.Action onQuestCompleted)
    {
        base.startTracking(onQuestCompleted);

        Singleton<GlobalCallbacksManager>.Instance.onHeroItemPurchased += itemPurchased;
    }

    public override void stopTracking()
    {
        base.stopTracking();

        Singleton<GlobalCallbacksManager>.Instance.onHeroItemPurchased -= itemPurchased;
    }

    public override bool isEligible()
    {
        if (!Singleton<mUserProgressManager>.Instance.getHeroProgress().isHeroUnlocked())
        {
            return false;
        }

        // The same persisted flag that itemPurchased sets decides eligibility.
        return !PersistedValue.getPersistedValue(QUEST_ALREADY_COMPLETED, 0, true).getBool();
    }

    private void itemPurchased(int itemid, string type, int price)
    {
        incrementProgress();
        // The flag is set after progress is incremented, so the purchase that completes the quest
        // also blocks it from being offered again.
        PersistedValue.getPersistedValue(QUEST_ALREADY_COMPLETED, 0, true).setBool(true);
    }
}   
