/// <summary>
/// Two unlock kinds: UNLOCKED at zero and YELLOW_COIN_PURCHASE at one.
/// </summary>
public enum ItemUnlockType {
	UNLOCKED, YELLOW_COIN_PURCHASE
}
