// Stand-in for the analytics service: prints each hit instead of sending it.
using UnityEngine;

public class AnalyticsManager : CustomUnitySingletonPersistent<AnalyticsManager>
{
	public void SendEventHit(string category, string action, string label)
	{
		Debug.Log("Analytics: " + category + " / " + action + " / " + label);
	}
}
