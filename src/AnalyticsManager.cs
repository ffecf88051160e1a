using UnityEngine;

public class AnalyticsManager : Singleton<AnalyticsManager>
{
	public void setTestingDimension(string value)
	{
		Debug.Log("Analytics testing dimension: " + value);
	}
}
