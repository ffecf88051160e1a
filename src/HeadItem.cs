/*
 * Head-slot hero item asset that adds a head controller prefab to the shared item data and reports
 * its type as "head".
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Head item", menuName = "Hero/Items/Head")]
public class HeadItem : Item
{
    [Header("Head properties:")] [SerializeField]
    private HeroHeadController headPrefab;

    public override string getType()
    {
        return "head";
    }

    public HeroHeadController getHeadPrefab()
    {
        return headPrefab;
    }
}
