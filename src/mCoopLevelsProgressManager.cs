/// <summary>
/// Stores co-op progress per level as persisted integers keyed by a prefix plus the level id, and
/// derives coins, totals and a percentage from them. trackLevelCompleted turns a clone count into
/// stars, pays coins only for newly reached star tiers and keeps the lowest clone count. The card
/// lock checks and the progress text read the totals.
/// </summary>
public class mCoopLevelsProgressManager {

	private const string STARS_ACHIEVED = "FOGSTACH";
	private const string CLONE_RECORD = "FOGSTACHJSEMDEBIL";

	public static void setLevelStarsAchieved(int levelId, int stars){
		PersistedValue.getPersistedValue(STARS_ACHIEVED+levelId,0,isInt:true).setValue(stars);
		// After storing, pushes the star count from mUserProgressManager to the "Stars achieved"
		// statistic.
		Singleton<PlayfabManager>.Instance.setStatistic("Stars achieved",Singleton<mUserProgressManager>.Instance.getStarsAchievedCount());
	}

	public static int getStarsAchieved(int levelId){
		return PersistedValue.getPersistedValue(STARS_ACHIEVED+levelId,0,isInt:true).getValue();
	}

	private static void setLevelClonesRecord(int levelId, int clones){
		PersistedValue.getPersistedValue(CLONE_RECORD+levelId,0,isInt:true).setValue(clones);
	}

	public static int getClonesRecord(int levelId){
		return PersistedValue.getPersistedValue(CLONE_RECORD+levelId,0,isInt:true).getValue();
	}

	public static int getUncollectedCoins(int levelId){
		mCoopLevelSettings levelSettings = mCoopLevelsSettings.getSettings().getLevel(levelId);
		int coins = 0;
		int starsAchieved = getStarsAchieved(levelId);
		// Sums the rewards of tiers not yet reached: with 1 star stored, the two-star and
		// three-star rewards remain.
		if(starsAchieved<3){
			coins+=levelSettings.threeStarsReward;
		}
		if(starsAchieved<2){
			coins+=levelSettings.twoStarsReward;
		}
		if(starsAchieved<1){
			coins+=levelSettings.oneStarReward;
		}
		return coins;
	}

	public static int trackLevelCompleted(int lvlId, int clonesUsed){
		mCoopLevelSettings levelSettings = mCoopLevelsSettings.getSettings().getLevel(lvlId);
		int coinReward = 0;
		int starsAchieved = getStarsAchieved(lvlId);
		int newStarsAchieved = 0;
		// Thresholds are checked from the best tier down, so the lowest matching tier wins; a
		// count above all three gives 0 stars.
		if(clonesUsed <= levelSettings.threeStarsCloneCount){
			newStarsAchieved = 3;
		}else if(clonesUsed <= levelSettings.twoStarsCloneCount){
			newStarsAchieved = 2;
		}else if(clonesUsed <= levelSettings.oneStarCloneCount){
			newStarsAchieved = 1;
		}
		// With 1 stored and 3 new, the three-star and two-star rewards are paid, but not the
		// one-star reward.
		if(newStarsAchieved>starsAchieved){
			setLevelStarsAchieved(lvlId,newStarsAchieved);
			if(newStarsAchieved>2 && starsAchieved<3){
				coinReward+=levelSettings.threeStarsReward;
			}
			if(newStarsAchieved>1 && starsAchieved<2){
				coinReward+=levelSettings.twoStarsReward;
			}
			if(newStarsAchieved>0 && starsAchieved<1){
				coinReward+=levelSettings.oneStarReward;
			}
		}
		// 0 is the unset default, so a first completion always sets the record; after that, only a
		// lower count replaces it.
		if(getClonesRecord(lvlId) ==0 || getClonesRecord(lvlId)>clonesUsed){
			setLevelClonesRecord(lvlId,clonesUsed);
		}
		return coinReward;
	}

	public static float getCoopLevelsPercentageProgress(){
		int maximum = 0;
		int reached = 0;
		foreach(CoopLevel level in mCoopLevelsSettings.getSettings().getLevels()){
			maximum+=3;
			reached+=getStarsAchieved(level.level.buildIndex);
		}
		// With no levels, maximum stays 0 and the float division gives NaN.
		return (float)reached/maximum;
	}

	public static int getAllStarsAchieved(){
		int reached = 0;
		foreach(CoopLevel level in mCoopLevelsSettings.getSettings().getLevels()){
			reached+=getStarsAchieved(level.level.buildIndex);
		}
		return reached;
	}
}
