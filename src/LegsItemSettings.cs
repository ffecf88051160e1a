/*
 * Settings asset loaded from Resources that holds the legs item entries and finds a legs item by
 * id with a linear scan.
 */
using System.Collections.Generic;
using UnityEngine;

public class LegsItemSettings : ScriptableObject
{
    [SerializeField]
    private List<LegsItemStruct> legsItems;

    public List<LegsItemStruct> getLegsItems()
    {
        return legsItems;
    }

    public static LegsItemSettings getSettings()
    {
        return Resources.Load<LegsItemSettings>("Settings/Hero/Items/LegsItemsSettings");
    }

    public LegsItem getLegsItem(int id)
    {
        // Returns the first entry whose id matches, or null if no entry does; doesItemExist relies
        // on that null.
        foreach (LegsItemStruct item in legsItems)
        {
            if (item.legsItem.getItemId() == id)
            {
                return item.legsItem;
            }
        }

        return null;
    }
}
