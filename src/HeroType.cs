/*
 * Editor asset for one hero type: geno type id, selection image, base stats, blue price and a
 * default item for each slot, all exposed through getters.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Hero type", menuName = "Hero/Type")]
public class HeroType : ScriptableObject
{
    [SerializeField]
    private int genoTypeId;
    [SerializeField]
    private Sprite selectionImage;

    [Header("Stats:")] [SerializeField]
    private int defaultAttack;
    [SerializeField]
    private int defaultDefense;
    [SerializeField]
    private int defaultSpeed;
    /// <summary>
    /// A newly created asset starts at 1.
    /// </summary>
    [SerializeField]
    private float speedCoeficient = 1f;
    /// <summary>
    /// The base for Hero.getBluePrice, before flat item prices and percentage factors are applied.
    /// </summary>
    [SerializeField]
    private int bluePrice;

    [Header("Default items:")] [SerializeField]
    private HeadItem defaultHeadItem;
    [SerializeField]
    private BodyItem defaultBodyItem;
    [SerializeField]
    private LegsItem defaultLegsItem;
    [SerializeField]
    private WeaponItem defaultWeaponItem;

    public GenoType getGenoType()
    {
        // The stored id is resolved through GenoType.getGenotype on every call.
        return GenoType.getGenotype(genoTypeId);
    }

    public Sprite getSelectionImage()
    {
        return selectionImage;
    }

    public int getDefaultAttack()
    {
        return defaultAttack;
    }

    public int getDefaultDefense()
    {
        return defaultDefense;
    }

    public int getDefaultSpeed()
    {
        return defaultSpeed;
    }

    public float getSpeedCoeficient()
    {
        return speedCoeficient;
    }

    public int getBluePrice()
    {
        return bluePrice;
    }

    public HeadItem getDefaultHeadItem()
    {
        return defaultHeadItem;
    }

    public BodyItem getDefaultBodyItem()
    {
        return defaultBodyItem;
    }

    public LegsItem getDefaultLegsItem()
    {
        return defaultLegsItem;
    }

    public WeaponItem getDefaultWeaponItem()
    {
        return defaultWeaponItem;
    }
}
