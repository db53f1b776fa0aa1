/*
 * Android bridge that survives scene loads and notifies a Java class through JNI. When the app is
 * paused it calls that class's appExit with the remaining energy time; when the app starts or
 * resumes it calls StopService.
 */
using UnityEngine;

public class FuelPushServiceHandler : MonoBehaviour 
{
	
	
	/// <summary>
	/// The number of seconds in one day.
	/// </summary>
	private const int TimeToRemind = 60*60*24;
	public static  AndroidJavaObject fuelPushServiceApi;

	void Start()
	{
		GameObject.DontDestroyOnLoad(this.gameObject);
		AndroidJNI.AttachCurrentThread();
		AppResume ();
	}
	
	void  OnApplicationPause(bool isPause)
	{
		if(isPause)
		{
			// The cast applies before the multiply, so 12.7 seconds becomes 12000 milliseconds.
			AppExit((int) EnergyManager.RemainingSeconds*1000); // This code can be placed in OnDestroy, but OnDestroy is mostly not called
		}
		else
		{
			AppResume();
		}
	}
	
	void Update()
	{
		
	}
	
	public  void AppExit(int timeToNotify) 
	{

		// A zero delay is passed on as -2000 rather than 0.
		if(timeToNotify == 0)
			timeToNotify = -2000; 
		using (var unityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer"))
		{
			using (var activity = unityPlayer.GetStatic<AndroidJavaObject> ("currentActivity"))
			{
				using (AndroidJavaClass fuelPushMBActivity =   new AndroidJavaClass("com.velmevo.fuelPushManager.MainActivity"))
				fuelPushMBActivity.CallStatic ("appExit", timeToNotify,TimeToRemind , "com.norrelia.monster.spidershooting3d", "You evergy has been refilled.","Come back. Save us from Spiders.");
				
				
			}
		}
	} 
	
	public  void AppResume() 
	{
		using (var unityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer"))
		{
			using (var activity = unityPlayer.GetStatic<AndroidJavaObject> ("currentActivity"))
			{
				using (AndroidJavaClass fuelPushMBActivity =   new AndroidJavaClass("com.velmevo.fuelPushManager.MainActivity"))
				fuelPushMBActivity.CallStatic ("StopService");
				
			}
		}
	}
}
