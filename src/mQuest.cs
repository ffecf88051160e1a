/*
 * Base for quest assets, holding the serialized name, description, reward and target count.
 * Progress lives in one persisted integer whose key is the same for every subclass. A subclass
 * subscribes in startTracking, calls incrementProgress on qualifying events and unsubscribes in
 * stopTracking. questReceived zeroes the shared count for a newly issued quest.
 */
using UnityEngine;

public abstract class mQuest : ScriptableObject
{
    [SerializeField]
    private string questName;
	[SerializeField]
	private string text;
	[SerializeField]
	private int reward;
	[SerializeField]
	private int maxProgress;

    private System.Action onQuestCompleted;
    private System.Action<int, int> onQuestionProgress;

	public virtual void startTracking(System.Action onQuestCompleted)
    {
        this.onQuestCompleted = onQuestCompleted;
    }

    public virtual void stopTracking()
    {

    }

    public virtual void questReceived()
    {
        PersistedProInt progress = PersistedProInt.getPersistedInt("karentkvestprogr", 0);
        progress.setValue(0);
    }

    public virtual bool isEligible()
    {
        return true;
    }
	
	public bool isCompleted()
	{
        PersistedProInt progress = PersistedProInt.getPersistedInt("karentkvestprogr", 0);
		return progress.getValue() >= maxProgress;
	}
	
	public string getName()
	{
		return questName;
	}
	
	public string getDescription()
	{
		return text;
	}
	
	public int getReward()
	{
		return reward;
	}
	
	public int getMaxProgress()
	{
		return maxProgress;
	}
	
	public int getCurrentProgress()
	{
        PersistedProInt progress = PersistedProInt.getPersistedInt("karentkvestprogr", 0);
		return progress.getValue();
	}

    /// <summary>
    /// Stops at maxProgress, so extra events are ignored. With maxProgress 3, the third event moves
    /// 2 to 3, calls the startTracking callback, then unsubscribes; startTracking must run first.
    /// </summary>
    protected void incrementProgress()
    {
        PersistedProInt progress = PersistedProInt.getPersistedInt("karentkvestprogr", 0);

        if (progress.getValue() == maxProgress)
            return;
        
        progress.setValue(progress.getValue() + 1);

        if(progress.getValue() == maxProgress)
        {
            onQuestCompleted();
            stopTracking();
        }
    }
}
