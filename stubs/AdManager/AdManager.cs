// Stand-in for the game's ad networks manager (AdMob, Chartboost, PlayHaven): each request is
// logged; no ad is shown.
using UnityEngine;

public static class AdManager
{
	public static void ShowAdmobBanner() { Debug.Log("AdManager: ShowAdmobBanner"); }
	public static void HideAdmobBanner() { Debug.Log("AdManager: HideAdmobBanner"); }
	public static void showChartBoost() { Debug.Log("AdManager: showChartBoost"); }
	public static void ShowPHContent(string placement) { Debug.Log("AdManager: ShowPHContent " + placement); }
	public static void ShowAdmobInterstitial() { Debug.Log("AdManager: ShowAdmobInterstitial"); }
}
