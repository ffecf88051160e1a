/*
 * Singleton that holds the player's overall progress. It owns the HeroProgressManager, delegates
 * unit purchase state to mBoughtItemsManager, reads unit levels and level stars, counts time
 * played, and collects UserProgress messages for the level in play. Awake must run before init,
 * because init calls the hero progress object that Awake creates. init also clears the collected
 * messages whenever a single-player or coop game starts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class mUserProgressManager : Singleton<mUserProgressManager>
{
    private const string UNIT_LEVEL_PREFIX = "jntlvl";

    public static System.Action onMultiplayerUnlocked;

    private HeroProgressManager heroProgress;
    private PersistedValue timePlayed;
    /// <summary>
    /// Messages gathered during the current level, such as unlock notices from HeroProgressManager.
    /// It is cleared at each game start and returned by reference.
    /// </summary>
    private List<UserProgress> currentLevelProgress = new List<UserProgress>();

    public void init()
    {
        heroProgress.init();
        
        Singleton<GlobalCallbacksManager>.Instance.onSingleplayerGameStarted += (id) =>
        {
            resetLevelProgress();
        };

        Singleton<GlobalCallbacksManager>.Instance.onCoopGameStarted += (id, randomPlayer) =>
        {
            resetLevelProgress();
        };
    }

    private void Awake()
    {
        heroProgress = new HeroProgressManager();
        StartCoroutine(timePlayedTrackingRoutine());
    }

    public int getStarsAchievedCount()
    {
        return mCoopLevelsProgressManager.getAllStarsAchieved() + LevelsProgressManager.getAllStarsAchieved();
    }

    public bool isMultiplayerUnlocked()
    {
        return true;
    }

    public bool isWholeShopAccesible()
    {
        // Full shop access depends on the level 8 check below.
        return isTheBladefuryCompleted();
    }

    public bool isTheBladefuryCompleted()
    {
        // A level counts as completed once it has at least one star.
        return LevelsProgressManager.getStarsAchieved(8) > 0;
    }

    public bool isTheAssaultCompleted()
    {
        return LevelsProgressManager.getStarsAchieved(7) > 0;
    }

    public bool isPrologCompleted()
    {
        return LevelsProgressManager.getStarsAchieved(6) > 0;
    }
    
    public void setMultiplayerUnlocked(bool unlocked)
    {
        PersistedValue.getPersistedValue("odemknuljsemmulti", 0, true).setBool(unlocked);
        if (unlocked)
        {
            Singleton<GlobalCallbacksManager>.Instance.multiplayerUnlocked();
        }
    }

    public bool isAnyUnitUnlocked()
    {
        foreach (Unit unit in UnitsSettings.getSettings().getUnits())
        {
            // Unit 1 is skipped because mBoughtItemsManager always reports it as unlocked.
            if (unit.unit.UnitId != 1 && isUnitUnlocked(unit.unit.UnitId))
            {
                return true;
            }
        }

        return false;
    }

    public bool isUnitUnlocked(int unitId)
    {
        return Singleton<mBoughtItemsManager>.Instance.isUnitUnlocked(unitId);
    }

    public int getUnitLevel(int unitId)
    {
        // A unit with no stored level starts at level 1.
        return PersistedValue.getPersistedValue(UNIT_LEVEL_PREFIX + unitId, 1, true).getValue();
    }

    public void setUnitLevel(GameObject unit, int unitId)
    {
        int level = getUnitLevel(unitId);
        // Passing true includes inactive children, so disabled parts of the unit also get the
        // level.
        foreach (IUnitLevelScalable scalable in unit.GetComponentsInChildren<IUnitLevelScalable>(true))
        {
            scalable.setLevel(level);
        }
    }

    public void unlockUnit(int unitId)
    {
        // The unit's configured price is passed on to the purchase callback.
        Singleton<mBoughtItemsManager>.Instance.setUnitBought(unitId, UnitsSettings.getUnit(unitId).unit.Price);
    }

    public HeroProgressManager getHeroProgress()
    {
        return heroProgress;
    }

    private IEnumerator timePlayedTrackingRoutine()
    {
        // This runs synchronously inside Awake's StartCoroutine call, so timePlayed is assigned
        // before Awake returns.
        timePlayed = PersistedValue.getPersistedValue("timePlayed", 0, true);

        //Tracking time played
        while (true)
        {
            yield return new WaitForSecondsRealtime(1.5f * 60);
            // Each 90 seconds of real time adds 90, so the total is in seconds. For example, a
            // 200-second session adds 180.
            timePlayed.setValue(timePlayed.getValue() + 90);
        }
    }

    public int getTimePlayed()
    {
        return timePlayed.getValue();
    }

    public void addCurrentLevelProgress(UserProgress progress)
    {
        currentLevelProgress.Add(progress);
    }

    public List<UserProgress> getCurrentLevelProgress()
    {
        return currentLevelProgress;
    }

    private void resetLevelProgress()
    {
        currentLevelProgress.Clear();
    }
}
