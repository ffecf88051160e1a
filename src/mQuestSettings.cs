/*
 * Asset listing quests in order, each with a percent chance of being skipped. getNextQuest walks
 * the list cyclically from a persisted index, and getQuest lets mQuestsManager restore an entry by
 * that index.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public struct mQuestStruct
{
    public int skipChance;
    public mQuest quest;
}

public class mQuestSettings : ScriptableObject
{
    [SerializeField]
    private List<mQuestStruct> quests;

    public mQuestSettings()
	{
	}

	public mQuest getNextQuest()
	{
        PersistedProInt currentQuest = PersistedProInt.getPersistedInt("karentkvestik", 0);
        currentQuest.setValue(currentQuest.getValue() + 1);

        if(currentQuest.getValue() >= quests.Count)
        {
            currentQuest.setValue(0);
        }

        // Random.Range with ints returns 0 to 99, so skipChance 30 skips about 30% of visits and
        // 100 always skips. Ineligible quests are always skipped, and the loop ends only at an
        // entry passing both tests.
        while (Random.Range(0,100) < quests[currentQuest.getValue()].skipChance || !quests[currentQuest.getValue()].quest.isEligible())
        {
            currentQuest.setValue(currentQuest.getValue() + 1);

            if(currentQuest.getValue() >= quests.Count)
            {
                currentQuest.setValue(0);
            }
        }

        mQuest q = quests[currentQuest.getValue()].quest;
        q.questReceived();
        return q;
	}
	
	public int getCurrentQuestId()
    {
        PersistedProInt currentQuest = PersistedProInt.getPersistedInt("karentkvestik", 0);
        return currentQuest.getValue();
    }

    public mQuest getQuest(int id)
    {
        return quests[id].quest;
    }
	
	public static mQuestSettings getSettings()
	{
		return Resources.Load<mQuestSettings>("Settings/Quests");
	}
}
