/*
 * Issues one quest at a time and persists the issued quest's index (-1 while waiting), whether it
 * was viewed, and how many quests were completed. While none is active, a coroutine counts real
 * seconds toward a three-hour wall-clock target. A quest tracks progress only once viewed;
 * completion raises a popup and an event, and collecting the reward restarts the wait.
 */
using UnityEngine;
using System.Collections;

public class mQuestsManager : Singleton<mQuestsManager>
{
    public static System.Action onNewQuest;
	public static System.Action onQuestRewardCollected;
	public static System.Action onQuestCompleted;

    /// <summary>
    /// 10800 seconds between collecting a reward and the next quest.
    /// </summary>
    private const float QUEST_INTERVAL = 3 * 60 * 60;

    private mQuest currentQuest;
    private float secondsToNextQuest;

    private PersistedProInt storedQuest;
    private PersistedProInt questViewed;
    private PersistedProInt questsCompleted;

	protected void Start()
    {
        storedQuest = PersistedProInt.getPersistedInt("kuarefsanawdtkvest", -1);
        questViewed = PersistedProInt.getPersistedInt("vjuvdwfaaetkvest", 0);
        questsCompleted = PersistedProInt.getPersistedInt("koliksemudelalkvestu", 0);

        // -1 marks waiting, so the remaining time is rebuilt from the stored target.
        if (storedQuest.getValue() == -1)
        {
            secondsToNextQuest = calculateTimeToNextQuest();
        }
        else
        {
            currentQuest = mQuestSettings.getSettings().getQuest(storedQuest.getValue());

            // Tracking resumes only for a quest already seen and unfinished; an unviewed one
            // starts later through setQuestViewed.
            if(questViewed.getBool() && !currentQuest.isCompleted())
            {
                currentQuest.startTracking(questCompleted);
            }
        }
		
        // When waiting, the countdown restarts, and before the first completed quest an
        // early-issue hook is added.
        if (currentQuest == null)
        {
            checkForNewQuest();
            checkForFirstQuest();
        }
    }

    private void checkForFirstQuest()
    {
        if (questsCompleted.getValue() == 0)
        {
            GameController.onSingleplayerGameCompleted += missionCompleted;
            mCoopGameController.onCoopGameCompleted += missionCompleted;
        }
    }

    private void missionCompleted(int id, int clonesUsed)
    {
        // Mission ids 6 or lower, and id 14, are ignored and keep the hook. The first other
        // mission ends the wait at once if nothing is issued or completed yet, then unsubscribes
        // either way.
        if(id <= 6 || id == 14)
            return;

        if (currentQuest == null && questsCompleted.getValue() == 0)
        {
            secondsToNextQuest = 0;
        }
        GameController.onSingleplayerGameCompleted -= missionCompleted;
        mCoopGameController.onCoopGameCompleted -= missionCompleted;
    }

    public void initialise()
    {

    }

    private void checkForNewQuest()
    {
        StartCoroutine(newQuestRoutine());
    }

    private IEnumerator newQuestRoutine()
    {
        while (currentQuest == null)
        {
            // Time is measured with realtimeSinceStartup around each one-second wait, so timeScale
            // has no effect; the loop ends once newQuest sets currentQuest.
            float lastUpdate = Time.realtimeSinceStartup;
            yield return new WaitForSecondsRealtime(1f);
            secondsToNextQuest -= (Time.realtimeSinceStartup - lastUpdate);

            if (secondsToNextQuest <= 0)
            {
                newQuest();
            }
        }
    }
	
	public void newQuest(bool viewed = false)
	{
        // The replaced quest stops tracking, and the new one is not tracked until viewed.
        if (currentQuest != null)
        {
            currentQuest.stopTracking();
        }
		
		questViewed.setBool(viewed);
		
		currentQuest = mQuestSettings.getSettings().getNextQuest();

        storedQuest.setValue(mQuestSettings.getSettings().getCurrentQuestId());
		
		if(onNewQuest != null)
			onNewQuest();
	}
	
	public bool hasQuest()
	{
		return currentQuest != null;
	}

	public bool isQuestViewed()
	{
		return questViewed.getBool();
	}

	public void setQuestViewed()
	{
		questViewed.setBool(true);
        // Requires currentQuest; progress counts only after this call.
        currentQuest.startTracking(questCompleted);
    }

    private void questCompleted()
    {
        questsCompleted.setValue(questsCompleted.getValue() + 1);
        currentQuest.stopTracking();
        GameObject popupObj = Resources.Load<GameObject>("prefabs/ui/QuestCompletedPanel");
        GameObject.Instantiate<GameObject>(popupObj);

        if (onQuestCompleted != null)
            onQuestCompleted();
    }

    public void questRewardCollected()
    {
        // startWaitingForQuest writes a target three hours ahead, so the following calculation
        // returns about 10800.
        startWaitingForQuest();
        secondsToNextQuest = calculateTimeToNextQuest();
        checkForNewQuest();

        if (onQuestRewardCollected != null)
            onQuestRewardCollected();
    }

    private void startWaitingForQuest()
    {
        storedQuest.setValue(-1);
        currentQuest = null;

        System.DateTime futureTime = System.DateTime.Now;
        futureTime = futureTime.AddSeconds(QUEST_INTERVAL);
        
        PersistedProInt day = PersistedProInt.getPersistedInt("tunekstkvstdej", -1);
        PersistedProInt hour = PersistedProInt.getPersistedInt("tunekstkvsthaur", 0);
        PersistedProInt minute = PersistedProInt.getPersistedInt("tunekstkvstminyt", 0);
        PersistedProInt second = PersistedProInt.getPersistedInt("tunekstkvstseknds", 0);

        day.setValue(futureTime.Day);
        hour.setValue(futureTime.Hour);
        minute.setValue(futureTime.Minute);
        second.setValue(futureTime.Second);
    }

    private float calculateTimeToNextQuest()
    {
        PersistedProInt day = PersistedProInt.getPersistedInt("tunekstkvstdej", -1);
        PersistedProInt hour = PersistedProInt.getPersistedInt("tunekstkvsthaur", 0);
        PersistedProInt minute = PersistedProInt.getPersistedInt("tunekstkvstminyt", 0);
        PersistedProInt second = PersistedProInt.getPersistedInt("tunekstkvstseknds", 0);

        // -1 means no target was ever saved, so one is created and the full interval returned.
        if(day.getValue() == -1)
        {
            startWaitingForQuest();
            return QUEST_INTERVAL;
        }

        // Target day 5 14:30:00 read on day 5 at 12:00:00 gives 9000 seconds. Only day-of-month is
        // used, so target day 1 01:00:00 read on day 31 at 23:00:00 gives a negative value. The
        // countdown then ends on its first tick.
        long questTimestamp = second.getValue();

        questTimestamp += day.getValue() * 24L * 60L * 60L;
        questTimestamp += hour.getValue() * 60 * 60;
        questTimestamp += minute.getValue() * 60;
        questTimestamp -= System.DateTime.Now.Day * 24L * 60L * 60L;
        questTimestamp -= System.DateTime.Now.Hour * 60L * 60L;
        questTimestamp -= System.DateTime.Now.Minute * 60L;
        questTimestamp -= System.DateTime.Now.Second;

        // Values beyond 10861, such as a day-20 target read on day 10 (864000), become 0, so a
        // quest is issued at once.
        if (questTimestamp > QUEST_INTERVAL + 61)
        {
            questTimestamp = 0;
        }

        return questTimestamp;
    }

	public mQuest getCurrentQuest()
	{
		return currentQuest;
	}

    public int getSecondsToNextQuest()
    {
        return (int)secondsToNextQuest;
    }
}
