/*
 * Runs a first-run store tutorial by switching dialogs, ping-pong arrows and button colliders so
 * that only the expected button can be tapped. While enabled it subscribes to StoreScript's static
 * tutorial events, and it unsubscribes on disable. Each event or continue handler opens the
 * following step: welcome, gun dialog, tapping gun 1, upgrading it, the power panels, Next,
 * selecting airstrike and upgrading it. The airstrike upgrade marks the tutorial as shown, and
 * onCompleteContinue then restores the full set of colliders.
 */
using UnityEngine;
public class StoreTutorial : MonoBehaviour
{
	public GameObject bg;
	public GameObject welcomeDialog;
	public GameObject upgradeGunDialog;
	public GameObject upgradeGunClickerPanel;
	public GameObject powerUpgradePanel;
	public GameObject powerUpgradePanel_Two;
	public GameObject tutorialCompletePanel;
	public GameObject gun1Arrow;
	public GameObject gun1UpgradeArrow;
	public GameObject nextArrow;
	public GameObject selectPowerArrow;
	public GameObject upgradePowerArrow;
	
	
	
	public GameObject g1;
	public GameObject g2;
	public GameObject g3;
	public GameObject g4;
	
	public GameObject health_inc;
	public GameObject power_inc;
	
	public GameObject power_airstrike;
	public GameObject power_invul;
	public GameObject power_mine;
	
	public GameObject play_1;
	public GameObject play_2;
	public GameObject next;
	public GameObject previous;
	public GameObject back;
	
	public GameObject btnUpdate;
	
	
	
	void OnEnable ()
	{
		print ("enable");
		// Disables every listed button except gun 1, whose collider OnUpgradeGuNContinuePressed
		// switches on later.
		disableColliders ();
		bg.SetActive (true);
		welcomeDialog.SetActive (true);
		StoreScript.OnGun1Pressed += gun1pressed;
		StoreScript.OnGun1UpgradePressed += gun1Upgraded;
		StoreScript.OnNextPressed+=onNextPressed;
		StoreScript.OnAirstrikePressed+=onairstrikePressed;
		StoreScript.OnAirstrikeUpgraded += airstrikeUpgraded;
	}

	/// <summary>
	/// The events are static, so without these removals a disabled tutorial would still react to
	/// store taps.
	/// </summary>
	void OnDisable ()
	{
		StoreScript.OnGun1Pressed -= gun1pressed;
		StoreScript.OnGun1UpgradePressed -= gun1Upgraded;
		StoreScript.OnNextPressed -= onNextPressed;
		StoreScript.OnAirstrikePressed-=onairstrikePressed;
		StoreScript.OnAirstrikeUpgraded -= airstrikeUpgraded;
	}
	
	
	void OnWelcomeContinuePressed ()
	{
		welcomeDialog.SetActive (false);
		upgradeGunDialog.SetActive (true);
	}
	
	
	void OnUpgradeGuNContinuePressed ()
	{
		bg.SetActive (false);
		upgradeGunDialog.SetActive (false);
		upgradeGunClickerPanel.SetActive (true);
		enableCollider (g1, true);
		gun1Arrow.SetActive (true);
		LeanTween.moveLocalX (gun1Arrow, 85f, 0.5f).setLoopPingPong ();
		
		
		
	}

	void disableColliders ()
	{
		
		enableCollider (play_1, false);
		enableCollider (play_2, false);
		enableCollider (g2, false);
		enableCollider (g3, false);
		enableCollider (g4, false);
		enableCollider (next, false);
		enableCollider (previous, false);
		enableCollider (back, false);
		enableCollider (btnUpdate, false);
		enableCollider (health_inc, false);
		enableCollider (power_inc, false);
		enableCollider (power_airstrike, false);
		enableCollider (power_invul, false);
		enableCollider (power_mine, false);
		
		
		
	}
	
	public void enableColliders ()
	{
		
		enableCollider (g1, true);
		enableCollider (g2, true);
		enableCollider (g3, true);
		enableCollider (g4, true);
		enableCollider (next, true);
		enableCollider (previous, true);
		enableCollider (back, true);
		enableCollider (btnUpdate, true);
		enableCollider (health_inc, true);
		enableCollider (power_inc, true);
		enableCollider (power_airstrike, true);
		enableCollider (power_invul, true);
		enableCollider (power_mine, true);
		enableCollider (play_1, true);
		enableCollider (play_2, true);
		
		
	}
	
	/// <summary>
	/// Expects btn to have a collider attached.
	/// </summary>
	void enableCollider (GameObject btn, bool flag)
	{
		btn.collider.enabled = flag;
	}
	
	
	/// <summary>
	/// After gun 1 is tapped, its collider is switched off so it cannot be tapped again, and only
	/// the update button is opened.
	/// </summary>
	void gun1pressed ()
	{
		enableCollider (g1, false);
		enableCollider (btnUpdate, true);
		gun1Arrow.SetActive (false);
		gun1UpgradeArrow.SetActive (true);
		LeanTween.moveLocalX (gun1UpgradeArrow, 550, 0.5f).setLoopPingPong ();
	}
	
	const float arrowAnimTime=0.5f;

	
	/// <summary>
	/// Moves from the gun steps to the power panel and closes the update button until the airstrike
	/// step reopens it.
	/// </summary>
	void gun1Upgraded ()
	{
		upgradedOnce = true;
		enableCollider (btnUpdate, false);
		gun1UpgradeArrow.SetActive (false);
	
		upgradeGunClickerPanel.SetActive (false);
		bg.SetActive (true);
		powerUpgradePanel.SetActive (true);
	}

	/// <summary>
	/// Final step: shows the completion panel and stores the shown flag, so StoreScript stops
	/// raising tutorial events and later OnEnable calls skip the tutorial.
	/// </summary>
	void airstrikeUpgraded ()
{
		print ("Call Airstrike upgrade");
{
		bg.SetActive (true);
		upgradePowerArrow.SetActive (false);
		tutorialCompletePanel.SetActive (true);
		PreferenceManager.setStoreTutorialShowin ();
	}
}
	bool upgradedOnce;
	void onPowerUpgradeContinuePressed ()
	{
		powerUpgradePanel.SetActive (false);
		powerUpgradePanel_Two.SetActive (true);
		bg.SetActive (false);
		enableCollider (next, true);
		nextArrow.SetActive (true);
		LeanTween.moveLocalX (nextArrow, 320, 0.5f).setLoopPingPong ();
	}
	/// <summary>
	/// Raised on the second Next; opens only the airstrike button for the following step.
	/// </summary>
	void onNextPressed ()
	{
		powerUpgradePanel_Two.SetActive (false);
		enableCollider (next, false);
		nextArrow.SetActive (false);
		enableCollider (power_airstrike, true);
		selectPowerArrow.SetActive (true);
		LeanTween.moveLocalX (selectPowerArrow, 100, 0.5f).setLoopPingPong ();
}
	void onairstrikePressed ()
	{
		selectPowerArrow.SetActive (false);
		enableCollider (btnUpdate, true);
		upgradePowerArrow.SetActive (true);
		LeanTween.moveLocalX (upgradePowerArrow, 320, 0.5f).setLoopPingPong ();
	}

	/// <summary>
	/// Re-enables every listed button, including the play buttons, and hands the store back to the
	/// player.
	/// </summary>
	void onCompleteContinue ()
	{
		
		enableColliders ();
		tutorialCompletePanel.SetActive (false);
		bg.SetActive (false);
	}
	
}
