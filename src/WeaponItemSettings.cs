/*
 * Settings asset loaded from Resources that holds the weapon item entries and finds a weapon item
 * by id with a linear scan.
 */
using System.Collections.Generic;
using UnityEngine;

public class WeaponItemSettings : ScriptableObject
{
    [SerializeField]
    private List<WeaponItemStruct> weaponItems;

    public List<WeaponItemStruct> getWeaponItems()
    {
        return weaponItems;
    }
    
    public static WeaponItemSettings getSettings()
    {
        return Resources.Load<WeaponItemSettings>("Settings/Hero/Items/WeaponItemsSettings");
    }
    
    public WeaponItem getWeaponItem(int id)
    {
        // Returns the first entry whose id matches, or null if no entry does; doesItemExist and
        // getHero rely on that null.
        foreach (WeaponItemStruct item in weaponItems)
        {
            if (item.weaponItem.getItemId() == id)
            {
                return item.weaponItem;
            }
        }

        return null;
    }
}
