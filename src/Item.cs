using UnityEngine;

/// <summary>
/// Base asset for every hero item, holding the shared id, name, rarity, prices, stats and the
/// genotypes that may use it. Unlock and discovery state are read through the hero progress
/// manager, and both checks can write back: an item priced at 0 yellow coins is stored as bought
/// when first checked, and an item whose discovery strategy reports it discovered is stored as
/// discovered. Subclasses override getType and add slot-specific prefabs or sprites.
/// </summary>
public abstract class Item : ScriptableObject
{
    //general
    [SerializeField][Header("General:")]
    private int itemId;
    [SerializeField]
    private string itemName;
    [SerializeField]
    private ItemRarity rarity;
    [SerializeField]
    private Sprite outgameImage;
    [SerializeField]
    private string description;
    [SerializeField][Header("Unlock settings:")]
    private int yellowCoinPrice;
    [SerializeField][Header("Unlock settings:")]
    private HeroItemDiscoverStrategy discoverStrategy;

    //stats
    [Header("Stats:")][SerializeField]
    private int damage;
    [SerializeField]
    private int movementSpeed;
    [SerializeField]
    private float health;

    [SerializeField]
    private int flatPrice;
    
    [SerializeField][Header("Genotypes:")]
    private bool armstrong;
    [SerializeField]
    private bool baldrick;
    [SerializeField]
    private bool carl;

    /// <summary>
    /// Defaults to 1 unless the asset sets another value.
    /// </summary>
    [SerializeField]
    private float percentagePrice = 1f;

    public bool isUnlocked()
    {
        bool unlocked = Singleton<mUserProgressManager>.Instance.getHeroProgress().isItemUnlocked(getItemId());

        // Example: a default item with a yellowCoinPrice of 0 reads false from storage the first
        // time, is stored as bought, and reads true on every later check.
        if (!unlocked && yellowCoinPrice == 0)
        {
            Singleton<mUserProgressManager>.Instance.getHeroProgress().unlockItem(getItemId());
            return true;
        }
        
        return unlocked;
    }

    public virtual bool isDiscovered()
    {
        // An unlocked item, or one with no discovery strategy, counts as discovered. The
        // isUnlocked call here may itself persist an unlock.
        if (isUnlocked() || discoverStrategy == null)
        {
            return true;
        }

        bool discovered = Singleton<mUserProgressManager>.Instance.getHeroProgress().isItemDiscovered(getItemId());
        // The strategy is asked only while nothing has been stored, and a positive answer is
        // persisted so later calls skip the strategy.
        if (!discovered && discoverStrategy.isDiscovered())
        {
            Singleton<mUserProgressManager>.Instance.getHeroProgress().discoverItem(itemId);
            return true;
        }
        return discovered;
    }
    
    /// <summary>
    /// Arsenal free or not
    /// </summary>
    public bool canPurchase()
    {
        return true;
    }

    /// <summary>
    /// Type of arsenal, like "weapon"
    /// </summary>
    public virtual string getType()
    {
        return "base";
    }

    public string getDiscoveryMessage()
    {
        return discoverStrategy.getDiscoveryMessage();
    }

    public void trackDiscovery(System.Action onDiscovered)
    {
        // Needs a discovery strategy. HeroProgressManager calls this only when isDiscovered is
        // false, which already implies a strategy is present.
        discoverStrategy.trackDiscovery(onDiscovered);
    }
    
    public string getName()
    {
        return itemName;
    }

    public string getDescription()
    {
        return description;
    }

    public ItemRarity getRarity()
    {
        return rarity;
    }

    public int getYellowCoinPrice()
    {
        return yellowCoinPrice;
    }

    public float getDamage()
    {
        // The stored int value is widened to float.
        return damage;
    }

    public float getMovementSpeed(HeroType heroType)
    {
        // The integer speed is scaled by the hero type's coefficient; for example, 10 with a
        // coefficient of 1.2 gives 12.
        return movementSpeed * heroType.getSpeedCoeficient();
    }

    public float getHealth()
    {
        return health;
    }

    public int getItemId()
    {
        return itemId;
    }

    public Sprite getOutgameSprite()
    {
        return outgameImage;
    }

    public int getFlatPrice()
    {
        return flatPrice;
    }

    public float getPercentagePrice()
    {
        return percentagePrice;
    }

    /// <summary>
    /// Any item with the same id is equal, whatever its subclass; a null or non-item is not.
    /// </summary>
    public override bool Equals(object other)
    {
        if (!(other is Item))
        {
            return false;
        }

        return ((Item) other).getItemId() == itemId;
    }

    public override int GetHashCode()
    {
        return base.GetHashCode();
    }

    public bool isSupportedByGenotype(GenoType type)
    {
        // Each of the three known genotypes maps to its own flag; any other genotype throws.
        if (type == GenoType.ARMSTRONG)
        {
            return armstrong;
        }
        if (type == GenoType.BALDRICK)
        {
            return baldrick;
        }
        if (type == GenoType.CARL)
        {
            return carl;
        }

        throw new System.Exception("Co toje??!!");
    }
}
