/*
 * Body-slot hero item asset that adds ability text, a single-player body prefab, a coop body
 * prefab and a UI prefab to the shared item data, and reports its type as "body".
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Body item", menuName = "Hero/Items/Body")]
public class BodyItem: Item
{
    [Header("Body properties:")] [SerializeField]
    private string abilityText;
    [SerializeField]
    private HeroBodyController bodyPrefab;
    [SerializeField]
    private mHeroBodyController coopBodyPrefab;
    [SerializeField]
    private GameObject uiPrefab;

    public override string getType()
    {
        return "body";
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

    public HeroBodyController getBodyPrefab()
    {
        return bodyPrefab;
    }

    public mHeroBodyController getCoopBodyPrefab()
    {
        return coopBodyPrefab;
    }

    public GameObject getUiPrefab()
    {
        return uiPrefab;
    }
}
