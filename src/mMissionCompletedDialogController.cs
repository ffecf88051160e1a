/*
 * Shows the level-complete dialog. setup decides the message from the stored clone record for this
 * scene, tracks the completion to get the coins earned, hides stars by clone thresholds and adds
 * the coins to the currency. The balance before adding is kept so that incrementCurrentCoinsText
 * can count up from the old total to the new one over 3 seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class mMissionCompletedDialogController : MonoBehaviour {

    [SerializeField]
    Text clonesUsedText, coinsText;
    [SerializeField]
    GameObject star1, star2, star3;
    [SerializeField] Text currentCoinsText;
    [SerializeField] GameObject coinsDrop;

    [SerializeField] Text messageText;

    int startingMoney;

    public void setup(float time, int clonesUsed) {
        gameObject.SetActive(true);
        // A stored record of 0 counts as no record yet, so any finish is a highscore. Otherwise,
        // fewer clones than the record is needed.
        bool newHighscore = mCoopLevelsProgressManager.getClonesRecord(mSceneManager.getCurrentBuildIndex()) ==0 || mCoopLevelsProgressManager.getClonesRecord(mSceneManager.getCurrentBuildIndex()) > clonesUsed;
        if (newHighscore) {
            messageText.text = "New highscore!";
        }
        else {
            messageText.text = "Good job!";

        }
        int coins = mCoopLevelsProgressManager.trackLevelCompleted(mSceneManager.getCurrentBuildIndex(), clonesUsed);
        if (coins == 0) {
            // When no coins are earned, the coin drop is hidden by scaling it to zero.
            coinsDrop.transform.localScale = new Vector2(0, 0);
        }
        clonesUsedText.text = "" + clonesUsed;
        coinsText.text = "" + coins;

        int starCount = 3;
        // With thresholds of 5 and 8: 5 clones keeps three stars, 6 clones hides the third star,
        // and 9 clones also hides the second.
        if (clonesUsed > mCoopLevelsSettings.getCurrentLevelSettings().threeStarsCloneCount) {
            star3.SetActive(false);
            starCount = 2;
        }
        if (clonesUsed > mCoopLevelsSettings.getCurrentLevelSettings().twoStarsCloneCount) {
            star2.SetActive(false);
            starCount = 1;
        }

        // The label shows the balance before the coins are added, which is the starting point of
        // the count-up animation.
        currentCoinsText.text = "" + CurrencyManager.GetCurrentMoney();

        startingMoney = CurrencyManager.GetCurrentMoney();
        CurrencyManager.AddMoney(coins);

        Singleton<mSfxManager>.Instance.playClip(mSfxClip.LEVEL_COMPLETED, 1f);

    }

    public void incrementCurrentCoinsText() {
        currentCoinsText.gameObject.GetComponent<NumberTextIncrementer>().incrementText(startingMoney, CurrencyManager.GetCurrentMoney(), 3f);
    }

    /// <summary>
    /// Formats seconds as minutes:seconds with a padded second field: 75.9 gives 1:15, and 65 gives
    /// 1:05.
    /// </summary>
    string getTimeString(float time) {
        int seconds = (int)time;
        int minutes = seconds / 60;
        seconds %= 60;
        if (seconds < 10) {
            return minutes + ":0" + seconds;
        }
        return minutes + ":" + seconds;
    }
}
