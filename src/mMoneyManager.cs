/*
 * Holds the money count, which Awake sets to the serialized starting amount and clearState resets
 * to it when an instance exists.
 */
using UnityEngine;

public class mMoneyManager : MonoBehaviour
{
	public static mMoneyManager instance;

	[SerializeField]
	private int startingMoney;

	private int money;

	private void Awake()
	{
		instance = this;
		money = startingMoney;
	}

	public int getMoney()
	{
		return money;
	}

	public static void clearState()
	{
		if (instance != null)
			instance.money = instance.startingMoney;
	}
}
