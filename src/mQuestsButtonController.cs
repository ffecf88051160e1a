/*
 * Shows a pulsing notification on the quests button while a quest exists that is unviewed or
 * completed. Start is reused as the refresh handler: Unity calls it once, and the four quest
 * events call it again.
 */
using UnityEngine;

public class mQuestsButtonController : MonoBehaviour {

    [SerializeField]
    private GameObject notification;

    void Awake()
    {
        mQuestsManager.onNewQuest += Start;
        mQuestsManager.onQuestRewardCollected += Start;
        mQuestsManager.onQuestCompleted += Start;
        mQuestsPanelController.onQuestViewed += Start;
    }

    void Start()
    {
        if (mQuestsManager.Instance.hasQuest() && (!mQuestsManager.Instance.isQuestViewed() || mQuestsManager.Instance.getCurrentQuest().isCompleted()))
        {
            notification.SetActive(true);
            GetComponent<Animator>().SetBool("Pulsing",true);
        }
        else
        {
            notification.SetActive(false);
            GetComponent<Animator>().SetBool("Pulsing", false);
        }
    }


    void OnDestroy()
    {
        // Unsubscribing here keeps the static events from calling into a destroyed object.
        mQuestsManager.onNewQuest -= Start;
        mQuestsManager.onQuestCompleted -= Start;
        mQuestsManager.onQuestRewardCollected -= Start;
        mQuestsPanelController.onQuestViewed -= Start;
    }
}
