using UnityEngine;

public class IAPManager : Singleton<IAPManager>
{
	public PersistedValue IAP_HAS_SPENT = PersistedValue.getPersistedValue("iaphsspnt", 0, true);

	public void startPurchase(string productId)
	{
		Debug.Log("Purchase started: " + productId);
	}
}
