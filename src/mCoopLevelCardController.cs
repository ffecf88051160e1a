/*
 * Fills one co-op level card with the level's name, description and earned stars. It grays the
 * card out and shows a lock when total stars fall short of the requirement, and it routes clicks
 * to the locked view or the detail view.
 */
using UnityEngine;
using UnityEngine.UI;

public class mCoopLevelCardController : MonoBehaviour {

	[SerializeField]
	private Text levelname, levelSubtext;
	[SerializeField]
	private GameObject allStars,star1, star2, star3;
	[SerializeField]
	private Image lockImage;

	[SerializeField]
	private Material grayScaleSHader;

	private CoopLevel level;
	
	public void setup(CoopLevel settings){
		levelname.text = settings.level.levelName;
		levelSubtext.text = settings.level.levelDescription;
		level = settings;
		int stars = mCoopLevelsProgressManager.getStarsAchieved(settings.level.buildIndex);
		// Stars hide from the top down: 1 star hides star3 and star2.
		if(stars<3){
			star3.SetActive(false);
		}
		if(stars<2){
			star2.SetActive(false);
		}
		if(stars<1){
			star1.SetActive(false);
		}
		if(settings.starsRequired>mCoopLevelsProgressManager.getAllStarsAchieved() && PlayerPrefs.GetInt("unlockedall")!=111){
			lockCard ();
		}
	}

	private void lockCard(){
		lockImage.enabled = true;
		allStars.SetActive(false);
		GetComponent<Image> ().material = grayScaleSHader;
	}

	public void clicked(){
		// Recomputes the lock test on click. The locked view gets the shortfall: 10 required minus
		// 7 held gives 3.
		if(level.starsRequired>mCoopLevelsProgressManager.getAllStarsAchieved() && PlayerPrefs.GetInt("unlockedall")!=111){
			mLobbyNavigator.instance.showCoopLocked(level.starsRequired - mCoopLevelsProgressManager.getAllStarsAchieved());
		}else{
			mLobbyNavigator.instance.showCoopDetail(level.level.buildIndex);
		}
	}
}
