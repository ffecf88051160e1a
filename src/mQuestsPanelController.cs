using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Quest panel opened over a scene. It renders the manager's current quest, or a no-quest view with
/// a countdown, and re-renders whenever a new quest is issued. Rendering an unviewed quest marks it
/// viewed, which starts its tracking. It also offers a rewarded video that replaces the quest, and
/// it pays the reward on collection.
/// </summary>
public class mQuestsPanelController : mPanelNavigator
{
    public static System.Action onQuestPanelOpened;
    public static System.Action onQuestViewed;

    [SerializeField]
    private GameObject noQuestObject;
	[SerializeField]
	private GameObject questObject;
	[SerializeField]
    private Text questName;
	[SerializeField]
	private Text questReward;
	[SerializeField]
	private Text questProgress;
	[SerializeField]
	private Text questDescription;
    [SerializeField]
    private Text timerText;
    [SerializeField]
    private AudioSource engineSound;
    public GameObject newQuestButton;

    protected override void Start()
    {
        base.Start();

        // Paired with the removal in OnDestroy so a destroyed panel is not called.
        mQuestsManager.onNewQuest += render;
        engineSound.mute = !Singleton<mAudioManager>.Instance.isSfxEnabled();
		render ();
        
        if (onQuestPanelOpened != null)
            onQuestPanelOpened();

        checkVideoAd();
    }

    private void OnDestroy()
    {
        mQuestsManager.onNewQuest -= render;
    }
	
	private void render()
	{
		if(Singleton<mQuestsManager>.Instance.hasQuest())
		{
			displayQuest(Singleton<mQuestsManager>.Instance.getCurrentQuest());
			questObject.SetActive(true);
			noQuestObject.SetActive(false);
			
			// A quest finished while the panel was closed plays the completed animation here.
			if(Singleton<mQuestsManager>.Instance.getCurrentQuest().isCompleted())
			{
				GetComponent<Animator>().SetTrigger("completed");
			}
		}
		else
		{
			questObject.SetActive(false);
			noQuestObject.SetActive(true);
		}
	}
	
	private void displayQuest(mQuest quest)
	{
		questName.text = quest.getName();
		questReward.text = string.Empty + quest.getReward();
		questProgress.text = quest.getCurrentProgress()+"/"+quest.getMaxProgress();
        questDescription.text = quest.getDescription();
		
		// Only the first render of a quest reaches this, since setQuestViewed persists the flag.
		if(!Singleton<mQuestsManager>.Instance.isQuestViewed())
		{
			GetComponent<Animator>().SetTrigger("newQuest");
			Singleton<mQuestsManager>.Instance.setQuestViewed();
            
            if(onQuestViewed != null)
                onQuestViewed();
		}
	}

    protected virtual void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            hide();
        }

        if(!Singleton<mQuestsManager>.Instance.hasQuest())
        {
            int seconds = Singleton<mQuestsManager>.Instance.getSecondsToNextQuest();

            // For 3725 seconds, minutes are 62 % 60 = 2, hours 1 and seconds 5, shown as 01:02:05.
            // Hours are not wrapped, so 100 or more show three digits.
            string minutes = ((seconds / 60) % 60) + "";
            if(minutes.Length < 2)
            {
                minutes = "0" + minutes;
            }

            string hours = (seconds / 60 / 60) + "";
            if(hours.Length < 2)
            {
                hours = "0" + hours;
            }

            seconds %= 60;
            timerText.text = hours +":" +minutes+":" + (seconds > 9 ? seconds+"" : "0"+seconds);
        }
    }

    public void newQuestVideo()
    {
        Singleton<AdsManager>.Instance.showActionIncentivizedVideoAd(newQuest);
    }

    private void newQuest()
    {
		Singleton<mQuestsManager>.Instance.newQuest(false);
        checkVideoAd();
        // Video availability is rechecked now, after 2.5 seconds and after 6 seconds, to update
        // the button.
        Invoker.InvokeDelayed(checkVideoAd, 2.5f);
        Invoker.InvokeDelayed(checkVideoAd, 6f);
    }

    private void checkVideoAd()
    {
        if (newQuestButton != null)
        {
            newQuestButton.SetActive(Singleton<AdsManager>.Instance.canShowActionIncetivizedVideoAd());
        }
    }

    public void questRewardCollected()
    {
        // The reward is paid before the manager clears currentQuest, after which getCurrentQuest
        // would return null.
        CurrencyManager.AddMoney(Singleton<mQuestsManager>.Instance.getCurrentQuest().getReward());
        Singleton<mQuestsManager>.Instance.questRewardCollected();
        render();
		Singleton<mSfxManager>.Instance.playClip(mSfxClip.COINS_DROP, 1f);
    }
}
