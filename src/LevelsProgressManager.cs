/// <summary>
/// Single-player stars, kept per level with the level's build index added to the key, and their
/// total.
/// </summary>
public class LevelsProgressManager {

	private const string STARS_ACHIEVED = "SPSTACH";
	private const string ALL_STARS_ACHIEVED = "SPSTACHVSE";

	public static int getStarsAchieved(int levelId){
		return PersistedValue.getPersistedValue(STARS_ACHIEVED+levelId,0,isInt:true).getValue();
	}

	public static int getAllStarsAchieved(){
		return PersistedValue.getPersistedValue(ALL_STARS_ACHIEVED,0,isInt:true).getValue();
	}

	/// <summary>
	/// Stars follow the clone limits of the level's settings; a level without settings gives one
	/// star. Only a better result is saved.
	/// </summary>
	public static int trackLevelCompleted(int levelId, int clonesUsed){
		mCoopLevelSettings levelSettings = mCoopLevelsSettings.getSettings().getLevel(levelId);
		int newStarsAchieved = 1;
		if(levelSettings != null){
			if(clonesUsed <= levelSettings.threeStarsCloneCount){
				newStarsAchieved = 3;
			}else if(clonesUsed <= levelSettings.twoStarsCloneCount){
				newStarsAchieved = 2;
			}else if(clonesUsed > levelSettings.oneStarCloneCount){
				newStarsAchieved = 0;
			}
		}
		int starsAchieved = getStarsAchieved(levelId);
		if(newStarsAchieved > starsAchieved){
			PersistedValue.getPersistedValue(STARS_ACHIEVED+levelId,0,isInt:true).setValue(newStarsAchieved);
			PersistedValue.getPersistedValue(ALL_STARS_ACHIEVED,0,isInt:true).setValue(getAllStarsAchieved() + newStarsAchieved - starsAchieved);
			Singleton<PlayfabManager>.Instance.setStatistic("Stars achieved",Singleton<mUserProgressManager>.Instance.getStarsAchievedCount());
		}
		return newStarsAchieved;
	}
}
