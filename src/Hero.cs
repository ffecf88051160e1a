/*
 * Bundles a hero type with its four equipped items and sums their bonuses. Each stat adds one
 * value from every item, and the speed bonus also depends on the hero type.
 */
using UnityEngine;

public class Hero
{
    private HeroType heroType;

    public HeadItem Head { get; private set; }
    public BodyItem Body { get; private set; }
    public LegsItem Legs { get; private set; }
    public WeaponItem Weapon { get; private set; }

    public Hero(HeroType heroType, HeadItem head, BodyItem body, LegsItem legs, WeaponItem weapon)
    {
        this.heroType = heroType;
        Head = head;
        Body = body;
        Legs = legs;
        Weapon = weapon;
    }

    private Item[] getItems()
    {
        return new Item[] { Head, Body, Legs, Weapon };
    }

    public HeroType getHeroType()
    {
        return heroType;
    }

    public float getBonusAttack()
    {
        float bonus = 0;
        foreach (Item item in getItems())
        {
            bonus += item.getDamage();
        }
        return bonus;
    }

    public float getBonusDefense()
    {
        float bonus = 0;
        foreach (Item item in getItems())
        {
            bonus += item.getHealth();
        }
        return bonus;
    }

    public float getBonusSpeed()
    {
        float bonus = 0;
        foreach (Item item in getItems())
        {
            bonus += item.getMovementSpeed(heroType);
        }
        return bonus;
    }

    public int getBluePrice()
    {
        // Flat item prices are added first, and then each item's percentage factor multiplies the
        // total. Base 100 with flat prices summing to 20 and factors 1.1, 0.9, 1, 1 gives 120 ×
        // 0.99 = 118.8, which rounds to 119.
        float price = heroType.getBluePrice();
        foreach (Item item in getItems())
        {
            price += item.getFlatPrice();
        }
        foreach (Item item in getItems())
        {
            price *= item.getPercentagePrice();
        }
        return Mathf.RoundToInt(price);
    }
}
