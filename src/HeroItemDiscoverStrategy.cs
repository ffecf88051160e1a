/*
 * Decides whether an item is discovered; by default that is once its level has at least one star.
 * It can also wait for that level's single-player completion and then call back. The methods are
 * virtual so other strategies can replace them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "Discover strategy", menuName = "Hero/Discover strategy")]
public class HeroItemDiscoverStrategy : ScriptableObject
{
    [SerializeField]
    private int levelId;
    [SerializeField]
    private string discoveryMessage;

    public virtual bool isDiscovered()
    {
        return LevelsProgressManager.getStarsAchieved(levelId) > 0;
    }

    public virtual string getDiscoveryMessage()
    {
        return discoveryMessage;
    }

    public virtual void trackDiscovery(Action onDiscovered)
    {
        Action<int, List<int>, float> levelCompleted = null;
        levelCompleted = (id, clonesUsed, time) =>
        {
            if (id == levelId)
            {
                // The handler removes itself on the first completion of this level, so
                // onDiscovered fires once; completions of other levels leave it subscribed.
                Singleton<GlobalCallbacksManager>.Instance.onSingleplayerGameCompleted -= levelCompleted;
                onDiscovered();
            }
        };
        Singleton<GlobalCallbacksManager>.Instance.onSingleplayerGameCompleted += levelCompleted;
    }
}
