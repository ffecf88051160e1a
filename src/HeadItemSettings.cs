/*
 * Settings asset loaded from Resources that holds the head item entries and finds a head item by
 * id with a linear scan.
 */
using System.Collections.Generic;
using UnityEngine;

public class HeadItemSettings : ScriptableObject
{
    [SerializeField]
    private List<HeadItemStruct> headItems;

    public List<HeadItemStruct> getHeadItems()
    {
        return headItems;
    }

    public static HeadItemSettings getSettings()
    {
        return Resources.Load<HeadItemSettings>("Settings/Hero/Items/HeadItemsSettings");
    }

    public HeadItem getHeadItem(int id)
    {
        // Returns the first entry whose id matches, or null if no entry does; doesItemExist relies
        // on that null.
        foreach (HeadItemStruct item in headItems)
        {
            if (item.headItem.getItemId() == id)
            {
                return item.headItem;
            }
        }

        return null;
    }
}
