// Stand-in for the GameAnalytics (GA) plug-in: design events are logged, nothing is sent.
using UnityEngine;

public static class GA
{
	public static class API
	{
		public static class Design
		{
			public static void NewEvent(string eventName)
			{
				Debug.Log("GA event: " + eventName);
			}
		}
	}
}
