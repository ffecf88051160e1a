/// <summary>
/// Stores purchase flags for units, items and hero types as persisted booleans. Each key is a
/// category prefix plus a transformed id, so the three categories keep separate keys. Unit id 1 and
/// item id 0 count as unlocked without any stored flag.
/// </summary>
public class mBoughtItemsManager : Singleton<mBoughtItemsManager>
{
    private const string UNIT_SAVE_PREFIX = "jntka";
    private const string ITEM_SAVE_PREFIX = "jntká";
    private const string HERO_SAVE_PREFIX = "jntkä";

    public static System.Action<int> onUnitPurchased;
    
    public bool isUnitUnlocked(int unitId)
    {
        if (unitId == 1)
        {
            return true;
        }
        return PersistedValue.getPersistedValue(UNIT_SAVE_PREFIX + getCryptedId(unitId), 0, true).getBool();
    }

    public void setUnitBought(int unitId, int price)
    {
        PersistedValue.getPersistedValue(UNIT_SAVE_PREFIX + getCryptedId(unitId), 0, true).setBool(true);
        // Id 0 is still stored but raises no purchase callback.
        if (unitId != 0)
            Singleton<GlobalCallbacksManager>.Instance.unitPurchased(unitId, price);
    }

    private int getCryptedId(int id)
    {
        // Example: id 5 gives (5 + 2) * 13 + 113 = 204. The map is one-to-one even when it wraps
        // on overflow, because 13 is odd, so distinct ids never share a key.
        return (id + 2) * 13 + 113;
    }

    public bool isItemUnlocked(int itemId)
    {
        if (itemId == 0) //Default item
        {
            return true;
        }
        return PersistedValue.getPersistedValue(ITEM_SAVE_PREFIX + getCryptedId(itemId), 0, true).getBool();
    }

    public void setItemBought(int itemId)
    {
        PersistedValue.getPersistedValue(ITEM_SAVE_PREFIX + getCryptedId(itemId), 0, true).setBool(true);
    }

    public bool isHeroTypeUnlocked(int heroId)
    {
        return PersistedValue.getPersistedValue(HERO_SAVE_PREFIX + getCryptedId(heroId), 0, true).getBool();
    }

    public void setHeroTypeBought(int heroId)
    {
        PersistedValue.getPersistedValue(HERO_SAVE_PREFIX + getCryptedId(heroId), 0, true).setBool(true);
    }
}
