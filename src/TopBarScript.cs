using UnityEngine;

/// <summary>
/// The store's top bar: buttons to the in-app screen, the energy screen, the player level and the
/// XP bar, drawn whenever the bar is shown. Other scripts raise the static flags; the bar acts on
/// them in Update.
/// </summary>
public class TopBarScript : MonoBehaviour {

	public static bool ShouldUpdateLevelBar;
	public static bool ShouldShowLevelUp;

	public InAppScreenHandler inAppScreen;
	public GameObject energyPanel;
	public GameObject levelUpPanel;
	public tk2dTextMesh txtPlayerLevel;
	/// <summary>
	/// Scaled on x from 0 to 1 with the XP gained toward the next level.
	/// </summary>
	public GameObject xpBar;

	void OnEnable()
	{
		updateLevelBar();
	}

	void Update()
	{
		if(ShouldUpdateLevelBar)
		{
			ShouldUpdateLevelBar = false;
			STATCONSTANTS.updateXpLevel();
			updateLevelBar();
		}
		if(ShouldShowLevelUp)
		{
			ShouldShowLevelUp = false;
			levelUpPanel.SetActive(true);
		}
	}

	void updateLevelBar()
	{
		Methods.UpdateText(txtPlayerLevel, PreferenceManager.getXpLevel().ToString());
		// Example: level 1 runs from 100 to 400 XP, so 250 XP fills half the bar.
		float prevMax = STATCONSTANTS.getPrevMaxXp();
		float share = (PreferenceManager.getPlayerXP() - prevMax) / (STATCONSTANTS.getCurrentMaxXp() - prevMax);
		Vector3 scale = xpBar.transform.localScale;
		xpBar.transform.localScale = new Vector3(Mathf.Clamp01(share), scale.y, scale.z);
	}

	public void OnInAppPressedCoins()
	{
		Constants.CashSelected = false;
		inAppScreen.gameObject.SetActive(true);
	}

	public void OnInAppPressedCash()
	{
		Constants.CashSelected = true;
		inAppScreen.gameObject.SetActive(true);
	}

	public void ShowEnergyScreen()
	{
		energyPanel.SetActive(true);
	}

	public void OnEnergyClosePressed()
	{
		energyPanel.SetActive(false);
	}

	public void OnLevelUpClosePressed()
	{
		levelUpPanel.SetActive(false);
	}
}
