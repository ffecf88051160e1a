/*
 * Legs-slot hero item asset that adds a leg sprite to the shared item data and reports its type as
 * "legs".
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Legs item", menuName = "Hero/Items/Legs")]
public class LegsItem : Item
{
    [Header("Legs properties:")] [SerializeField]
    private Sprite legSprite;

    public override string getType()
    {
        return "legs";
    }

    public Sprite getLegSprite()
    {
        return legSprite;
    }
}
