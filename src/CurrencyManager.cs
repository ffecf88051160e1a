/// <summary>
/// Keeps the coin and DNA balances in persisted integers under fixed keys, along with a persisted
/// purchase-attempt flag. The coin instance methods forward to the static ones.
/// </summary>
public class CurrencyManager : Singleton<CurrencyManager>
{
	private const string COINS = "kojnz";
	private const string DNA = "dnaaq";
	private const string TRIED_TO_PURCHASE = "trdtprchs";

	public static int GetCurrentMoney()
	{
		return PersistedProInt.getPersistedInt(COINS, 0).getValue();
	}

	public static void AddMoney(int amount)
	{
		PersistedProInt coins = PersistedProInt.getPersistedInt(COINS, 0);
		// This is a read-modify-write with no bounds, so a negative amount subtracts and the
		// balance can go below zero.
		coins.setValue(coins.getValue() + amount);
	}

	public static void SpendMoney(int amount)
	{
		// Spending 30 adds -30.
		AddMoney(-amount);
	}

	public int GetCurrentCoins()
	{
		return GetCurrentMoney();
	}

	public void AddCoins(int amount)
	{
		AddMoney(amount);
	}

	public int GetCurrentDNA()
	{
		return PersistedProInt.getPersistedInt(DNA, 0).getValue();
	}

	public void triedToPurchase(bool tried)
	{
		PersistedValue.getPersistedValue(TRIED_TO_PURCHASE, 0, true).setBool(tried);
	}
}
