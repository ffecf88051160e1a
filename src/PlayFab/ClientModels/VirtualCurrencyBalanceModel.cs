/*
 * Serializable pair of a Currency string and its integer TotalValue.
 */
using System;

namespace PlayFab.ClientModels
{
	[Serializable]
	public class VirtualCurrencyBalanceModel
	{
		public string Currency;

		public int TotalValue;
	}
}
