// Stand-in for the store's billing (no billing SDK here): a purchase is only logged and stays unpaid.
using UnityEngine;

public class IAPManager : Singleton<IAPManager>
{
	public PersistedValue IAP_HAS_SPENT = PersistedValue.getPersistedValue("iaphsspnt", 0, true);

	public void startPurchase(string productId)
	{
		Debug.Log("Purchase started: " + productId);
	}
}
