/*
 * Gives the composer the anchor points on a body prefab where the head and weapon are attached,
 * and sets one sprite on every leg renderer.
 */
using UnityEngine;

public class HeroBodyController : MonoBehaviour
{
    [SerializeField]
    private Transform headPlace;
    [SerializeField]
    private Transform weaponPlace;
    [SerializeField]
    private SpriteRenderer[] legs;

    public Transform getHeadPlace()
    {
        return headPlace;
    }

    public Transform getWeaponPlace()
    {
        return weaponPlace;
    }

    public void setLegSprite(Sprite sprite)
    {
        foreach (SpriteRenderer leg in legs)
        {
            leg.sprite = sprite;
        }
    }
}
