/*
 * Popup for a finished quest: it shows the current quest's name, plays the completion sound one
 * second after Start, and destroys itself from done.
 */
using UnityEngine;
using UnityEngine.UI;

public class mQuestCompletedPanelController : MonoBehaviour
{
    [SerializeField]
    private Text questName;

    private void Start()
    {
        Invoker.InvokeDelayed(playSound, 1f);
        questName.text = Singleton<mQuestsManager>.Instance.getCurrentQuest().getName();
    }

    public void done()
    {
        Destroy(this.gameObject);
    }

    private void playSound()
    {
        Singleton<mSfxManager>.Instance.playClip(mSfxClip.QUEST_COMPLETED, 1f);
    }
}
