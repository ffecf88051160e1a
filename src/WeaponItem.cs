/*
 * Weapon-slot hero item asset that adds ability text, aim and cooldown flags, single-player and
 * coop weapon prefabs and an animator controller, and reports its type as "weapon".
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Weapon item", menuName = "Hero/Items/Weapon")]
public class WeaponItem : Item
{
    [SerializeField]
    private string abilityText;
    [SerializeField]
    private bool canAim;
    [SerializeField]
    private bool cooldown;
    [SerializeField]
    private HeroWeaponController weaponPrefab;
    [SerializeField]
    private mHeroWeaponController coopWeaponPrefab;
    [SerializeField]
    private RuntimeAnimatorController animator;
    
    public override string getType()
    {
        return "weapon";
    }

    public string getAbilityText()
    {
        return abilityText;
    }

    /// <summary>
    /// Null text or text of two characters or fewer means no ability, so "ab" gives false and "abc"
    /// gives true.
    /// </summary>
    public bool hasAbility()
    {
        if (abilityText == null)
            return false;
        return abilityText.Length > 2;
    }

    public bool getCanAim()
    {
        return canAim;
    }

    public bool hasCooldown()
    {
        return cooldown;
    }

    public HeroWeaponController getWeaponPrefab()
    {
        return weaponPrefab;
    }

    public mHeroWeaponController getCoopWeaponPrefab()
    {
        return coopWeaponPrefab;
    }

    public RuntimeAnimatorController getAnimator()
    {
        return animator;
    }
}
