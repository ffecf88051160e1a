/*
 * Keeps the hero's persisted progress: whether the hero is unlocked, which items have been
 * discovered, and which item each genotype has equipped in each slot. Purchase state is delegated
 * to mBoughtItemsManager. init either listens for completion of level 12 to unlock the hero or,
 * when the hero is already unlocked, starts discovery tracking on the items of all four slot
 * settings lists. getCurrentHero builds a Hero from the saved genotype and the equipped ids,
 * falling back to a genotype's default item when a stored id is missing and marking whatever it
 * returns as bought.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HeroProgressManager
{
    private const string EQUIPPED_ITEM = "ekvipt";
    private const string DISCOVERED_ITEM = "dsdit";
    private const string HERO_UNLOCKED = "mmheroje";
    /// <summary>
    /// Persisted genotype id of the current hero, defaulting to 1; getCurrentHero reads it.
    /// </summary>
    private PersistedValue currentGenotypeId;

    public HeroProgressManager()
    {
        currentGenotypeId = PersistedValue.getPersistedValue("krntgntp", 1, true);
    }

    public void init()
    {
        // The level listener is added only while the hero is locked. When the hero is already
        // unlocked, every item gets discovery tracking instead.
        if (!isHeroUnlocked())
        {
            Singleton<GlobalCallbacksManager>.Instance.onSingleplayerGameCompleted += onLevelCompleted;
        }
        else
        {
            foreach(WeaponItemStruct weaponStruct in WeaponItemSettings.getSettings().getWeaponItems())
            {
                trackItemDiscovery(weaponStruct.weaponItem);
            }
            
            foreach(BodyItemStruct bodyStruct in BodyItemSettings.getSettings().getBodyItems())
            {
                trackItemDiscovery(bodyStruct.bodyItem);
            }
            
            foreach(HeadItemStruct headStruct in HeadItemSettings.getSettings().getHeadItems())
            {
                trackItemDiscovery(headStruct.headItem);
            }
            
            foreach(LegsItemStruct legsStruct in LegsItemSettings.getSettings().getLegsItems())
            {
                trackItemDiscovery(legsStruct.legsItem);
            }
        }
    }

    private void trackItemDiscovery(Item item)
    {
        // Items that are already discovered, unlocked or without a strategy are skipped. The rest
        // register a callback that persists the discovery and queues an unlock message into the
        // current level's progress list.
        if (!item.isDiscovered())
        {
            item.trackDiscovery(()=>
                {
                    itemDiscovered(item.getItemId());
                    Singleton<mUserProgressManager>.Instance.addCurrentLevelProgress(new UserProgress(item.getOutgameSprite(), item.getName() + " unlocked!"));
                });
        }
    }
    
    private void itemDiscovered(int itemId)
    {
            discoverItem(itemId);
    }
    
    private void onLevelCompleted(int levelId, List<int> clonesUsed, float time)
    {
        // Level 12 unlocks the hero, and the unlocked check stops a repeat completion from
        // unlocking it again.
        if (levelId == 12 && !isHeroUnlocked())
        {
            unlockHero();
            ToastMessageManager.showMessage("Hero unlocked.");
            // The card is deferred until mission select next opens, and showHeroUnlockedCard
            // unsubscribes itself so the card is shown once.
            Singleton<GlobalCallbacksManager>.Instance.onMissionSelectOpened += showHeroUnlockedCard;
        }
    }

    private void showHeroUnlockedCard()
    {
        Singleton<GlobalCallbacksManager>.Instance.onMissionSelectOpened -= showHeroUnlockedCard;
        MissionsSelectNavigator.instance.showHeroUnlockedTips();
    }
    
    public bool isHeroUnlocked()
    {
        return PersistedValue.getPersistedValue(HERO_UNLOCKED, 0, true).getBool();
    }

    public void unlockHero()
    {
        // Unlocking also buys the ARMSTRONG hero type so that getHero's type check passes for it.
        // A message is then queued for the level summary.
        PersistedValue.getPersistedValue(HERO_UNLOCKED, 0, true).setBool(true);
        unlockHeroType(GenoType.ARMSTRONG.getId());
        Singleton<mUserProgressManager>.Instance.addCurrentLevelProgress(new UserProgress(Resources.Load<Sprite>("Sprites/Ingame/Hero/herohead"), "'Hero' unit unlocked!"));
    }

    /*
     * Returns true if any item except default items are unlocked.
     * Used for tutorials in menus.
     */
    public bool isAnyItemUnlocked()
    {
        // Items priced at 0 yellow coins are skipped because Item.isUnlocked unlocks them
        // automatically. Only weapon and body lists are scanned.
        foreach (WeaponItemStruct itemStruct in WeaponItemSettings.getSettings().getWeaponItems())
        {
            if (itemStruct.weaponItem.getYellowCoinPrice() > 0 && isItemUnlocked(itemStruct.weaponItem.getItemId()))
            {
                return true;
            }
        }
        
        foreach (BodyItemStruct itemStruct in BodyItemSettings.getSettings().getBodyItems())
        {
            if (itemStruct.bodyItem.getYellowCoinPrice() > 0 && isItemUnlocked(itemStruct.bodyItem.getItemId()))
            {
                return true;
            }
        }

        return false;
    }

    public bool isItemUnlocked(int itemId)
    {
        return Singleton<mBoughtItemsManager>.Instance.isItemUnlocked(itemId);
    }

    public void unlockItem(int itemId)
    {
        Singleton<mBoughtItemsManager>.Instance.setItemBought(itemId);
    }

    public bool isItemDiscovered(int itemId)
    {
        // The key is the item id followed by a fixed suffix, so items from different slots with
        // the same id share one discovery flag.
        return PersistedValue.getPersistedValue(itemId + DISCOVERED_ITEM, 0, true).getBool();
    }

    public void discoverItem(int itemId)
    {
        PersistedValue.getPersistedValue(itemId + DISCOVERED_ITEM, 0, true).setBool(true);
    } 

    public bool isHeroTypeUnlocked(int heroId)
    {
        return Singleton<mBoughtItemsManager>.Instance.isHeroTypeUnlocked(heroId);
    }

    public void unlockHeroType(int heroId)
    {
        Singleton<mBoughtItemsManager>.Instance.setHeroTypeBought(heroId);
    }

    public Hero getCurrentHero()
    {
        // Returns null until the hero is unlocked.
        if (!isHeroUnlocked())
        {
            return null;
        }
        return getHero(GenoType.getGenotype(currentGenotypeId.getValue()));
    }

    private Hero getHero(GenoType type)
    {
        // Throws when the hero type of the saved genotype has not been bought.
        if (!isHeroTypeUnlocked(type.getId()))
        {
            throw new Exception("Dyť ho nemá vole");
        }
        HeroType heroType = HeroTypesSettings.getSettings().getHeroType(type);
        // Each slot is resolved through getEquippedItemId, which can mark the chosen item as
        // bought as a side effect.
        return new Hero(
            heroType,
            HeadItemSettings.getSettings().getHeadItem(getEquippedItemId(heroType, ItemType.HEAD)),
            BodyItemSettings.getSettings().getBodyItem(getEquippedItemId(heroType, ItemType.BODY)),
            LegsItemSettings.getSettings().getLegsItem(getEquippedItemId(heroType, ItemType.LEGS)),
            WeaponItemSettings.getSettings().getWeaponItem(getEquippedItemId(heroType, ItemType.WEAPON))
        );
    }

    private int getEquippedItemId(HeroType heroType, ItemType itemType)
    {
        // The key joins the genotype id, a fixed marker and the slot code, so each genotype keeps
        // its own item per slot. The default item id is the initial value for a key that has not
        // been stored yet.
        int equippedId = PersistedValue
            .getPersistedValue(heroType.getGenoType().getId() + EQUIPPED_ITEM + itemType.getCode(),
                getDefaultItemId(heroType, itemType), true).getValue();

        // A stored id that is no longer in that slot's settings list falls back to the genotype's
        // default item.
        if (!doesItemExist(equippedId, itemType))
        {
            equippedId = getDefaultItemId(heroType, itemType);
        }

        // Whatever is returned gets marked as bought, so a default item becomes unlocked the first
        // time it is resolved.
        if (!isItemUnlocked(equippedId))
        {
            unlockItem(equippedId);
        }

        return equippedId;
    }

    /// <summary>
    /// Maps each of the four slots to the hero type's default item; any other item type throws.
    /// </summary>
    private int getDefaultItemId(HeroType heroType, ItemType itemType)
    {
        if (itemType == ItemType.BODY)
        {
            return heroType.getDefaultBodyItem().getItemId();
        }

        if (itemType == ItemType.HEAD)
        {
            return heroType.getDefaultHeadItem().getItemId();
        }

        if (itemType == ItemType.LEGS)
        {
            return heroType.getDefaultLegsItem().getItemId();
        }

        if (itemType == ItemType.WEAPON)
        {
            return heroType.getDefaultWeaponItem().getItemId();
        }

        throw new Exception("Nevim co hledas, ale tady to neni");
    }

    public void EquipItem(ItemType itemType, Item item)
    {
        // Equipping a locked item throws instead of storing it.
        if (!isItemUnlocked(item.getItemId()))
        {
            throw new Exception("Tak to asi nepude zmrde");
        }

        // getCurrentHero returns null before the hero is unlocked, so this write works only after
        // unlock. The next getCurrentHero call picks up the new id.
        PersistedValue.getPersistedValue(
                getCurrentHero().getHeroType().getGenoType().getId() + EQUIPPED_ITEM + itemType.getCode(), 0, true)
            .setValue(item.getItemId());
    }

    public bool isItemEquipped(Item item)
    {
        Hero hero = getCurrentHero();
        // These are == comparisons between UnityEngine.Object references, so they match the same
        // asset instance; the id-based Equals override does not take part.
        if (hero.Body == item)
            return true;
        if (hero.Head == item)
            return true;
        if (hero.Weapon == item)
            return true;
        if (hero.Legs == item)
            return true;
        return false;
    }

    private bool doesItemExist(int itemId, ItemType type)
    {
        // The id is looked up only in the given slot's list, so an id that is valid for another
        // slot still counts as missing.
        if (type == ItemType.BODY)
        {
            if (BodyItemSettings.getSettings().getBodyItem(itemId) != null)
            {
                return true;
            }
        }
        else if (type == ItemType.HEAD)
        {
            if (HeadItemSettings.getSettings().getHeadItem(itemId) != null)
            {
                return true;
            }
        }
        else if (type == ItemType.WEAPON)
        {
            if (WeaponItemSettings.getSettings().getWeaponItem(itemId) != null)
            {
                return true;
            }
        }
        else if (type == ItemType.LEGS)
        {
            if (LegsItemSettings.getSettings().getLegsItem(itemId) != null)
            {
                return true;
            }
        }

        return false;
    }
}
