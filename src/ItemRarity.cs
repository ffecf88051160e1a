/// <summary>
/// Four rarity tiers, numbered in order from COMMON at zero to LEGENDARY at three.
/// </summary>
public enum ItemRarity {
	COMMON, RARE, EPIC, LEGENDARY
}
