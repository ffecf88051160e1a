// Stand-in for the analytics service (no analytics SDK here): the testing dimension is only logged.
using UnityEngine;

public class AnalyticsManager : Singleton<AnalyticsManager>
{
	public void setTestingDimension(string value)
	{
		Debug.Log("Analytics testing dimension: " + value);
	}
}
