/*
 * Settings asset loaded from Resources that holds the body item entries and finds a body item by
 * id with a linear scan.
 */
using System.Collections.Generic;
using UnityEngine;

public class BodyItemSettings : ScriptableObject
{
    [SerializeField]
    private List<BodyItemStruct> bodyItems;

    public List<BodyItemStruct> getBodyItems()
    {
        return bodyItems;
    }
    
    public static BodyItemSettings getSettings()
    {
        return Resources.Load<BodyItemSettings>("Settings/Hero/Items/BodyItemsSettings");
    }

    public BodyItem getBodyItem(int id)
    {
        // Returns the first entry whose id matches; a null result is how
        // HeroProgressManager.doesItemExist detects a stored id that is no longer present.
        foreach (BodyItemStruct item in bodyItems)
        {
            if (item.bodyItem.getItemId() == id)
            {
                return item.bodyItem;
            }
        }

        return null;
    }
}
