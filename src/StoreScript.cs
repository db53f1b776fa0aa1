/*
 * Drives the in-game store screen, where three sections (guns, player upgrades, specials) slide in
 * and out with LeanTween as OnNext and OnPrevious step a screen counter between 1 and 3. Tapping
 * an item records the choice in SelectedGun or SelectedValue and fills the shared price panel and
 * current/next stat texts. OnUpdate and OnBuy read that choice, check the cash or coin balance in
 * PreferenceManager, apply the upgrade or unlock, deduct the cost and refresh the UI. Prices come
 * from the current levels through the cost methods, so they rise as items are upgraded. Static
 * events let StoreTutorial follow the player's taps while the tutorial is not yet marked shown.
 */
using UnityEngine;
using System;

/// <summary>
/// Responsible for Store Actions such as Pressing Store,Buying Guns etc
/// </summary>
public class StoreScript : MonoBehaviour
{
	/// <summary>
	/// Price flags: false for cash, true for coins
	/// </summary>
	public const bool CASH = false;
	public const bool COIN = true;
	/// <summary>
	/// Gun Section
	/// </summary>
	public GameObject GunSection;
	/// <summary>
	/// Health and Power Section
	/// </summary>
	public GameObject HealthAndPower;
	/// <summary>
	/// SpecialPower Section
	/// </summary>
	public GameObject SpecialPowerSection;

	/// <summary>
	/// Heading to Change Gun , Health or Ability
	/// </summary>
	public TextMesh Title;
	/// <summary>
	/// World-space start positions recorded in Start; OnPrevious tweens the gun section back to the
	/// recorded gun Y when returning to screen 1.
	/// </summary>
	Vector3 OrignalGunSection;
	Vector3 OrignalHealthSection;
	Vector3 OrignalSpecialPower;
	/// <summary>
	/// Button to Switch from update to buy and vice versa
	/// </summary>
	public tk2dButton UpdateBtn;
	public TextMesh Current;
	public TextMesh Next;
	string CurrentGun;
	/// <summary>
	/// Code of the selected player or special item: 2 airstrike, 3 invulnerability, 4 mines, 5
	/// health, 6 power. disableDetails sets it to -1, so OnUpdate's item branches are skipped until
	/// an item is tapped again.
	/// </summary>
	int SelectedValue;
	/// <summary>
	/// Gun id 1-4 chosen on the gun screen, or -1 after any screen change; OnUpdate and OnBuy index
	/// the per-gun STATCONSTANTS arrays with SelectedGun - 1.
	/// </summary>
	int SelectedGun;
	/// <summary>
	/// Raised by OnBack and OnPlayEnergyPressed after the store object has been deactivated.
	/// </summary>
	public static event Action OnStoreClosed;

	/// <summary>
	/// Tutorial hooks, raised only while PreferenceManager reports the store tutorial as not shown;
	/// StoreTutorial subscribes to them while it is enabled.
	/// </summary>
	public static event Action OnGun1Pressed;
	public static event Action OnGun1UpgradePressed;
	public static event Action OnNextPressed;
	public static event Action OnAirstrikePressed;
	public static event Action OnAirstrikeUpgraded;

	// Use this for initialization
	void Start ()
	{
		OrignalGunSection = GunSection.gameObject.transform.position;
		OrignalHealthSection = HealthAndPower.gameObject.transform.position;
		OrignalSpecialPower = SpecialPowerSection.gameObject.transform.position;
	}

	/// <summary>
	/// Runs each time the store is shown. If the tutorial is already completed, the tutorial object
	/// stays hidden and its script re-enables the button colliders. Otherwise, activating the
	/// tutorial object lets StoreTutorial's OnEnable disable them and run the walkthrough, with the
	/// back button hidden. Locks, selection markers and balances are refreshed from
	/// PreferenceManager before reset moves the layout to the gun screen.
	/// </summary>
	void OnEnable ()
	{
		GA.API.Design.NewEvent ("Level" + PreferenceManager.getLevelNumber ().ToString () + ":Store");
		CoinBuyPanel.SetActive (false);
		if (PreferenceManager.getStoreTutorialShown ()) {
			tutorial.SetActive (false);
			tutScript.enableColliders();
			backButton.SetActive (true);
		}
		else {
			tutorial.SetActive (true);
			backButton.SetActive (false);
		}
		
		// Opened from gameplay rather than the menu: the previous and back buttons are hidden
		// here, and OnNext and OnPrevious then switch the play, next and previous buttons for each
		// screen.
		if (!Constants.StoreFromMenu) {
			BtnPrev.gameObject.SetActive (false);
			BtnBack.SetActive (false);
		}
		
		Constants.IsFirstTime = true;
		
		btnBuy.SetActive (false);
		
		checkGunsUnlocked ();
		checkGunSelected ();
		
		updateCashCoin ();
		
		reset ();
		AdManager.ShowPHContent ("store_open");
	}

	/// <summary>
	/// Sets the counter to 2 so the closing OnPrevious call steps it to 1 and applies the
	/// gun-screen layout, buttons and title through the same code a backward step uses. Before
	/// that, the specials section slides up over 0.6 s and the player section is placed at -292
	/// with a zero-length tween.
	/// </summary>
	void reset ()
	{
		CurrentScreen = 2;
		LeanTween.moveLocalY (SpecialPowerSection, 400f, 0.6f);
		LeanTween.moveLocalY (HealthAndPower, -292, 0);
		NextTitle.gameObject.SetActive (false);
		CurrentTitle.gameObject.SetActive (false);
		OnPrevious ();
	}
	
	/// <summary>
	/// Closes the store and notifies OnStoreClosed listeners. When the store was not opened from
	/// the menu it also loads the Menus scene; otherwise only the scene flag is set to MENU.
	/// </summary>
	public void OnBack ()
	{
		backButton.SetActive (false);
		this.gameObject.SetActive (false);
		disableDetails ();

		if (OnStoreClosed != null) {
			OnStoreClosed ();
		}
		if (Constants.StoreFromMenu) {
			Constants.Current_Scene = Constants.Android_Scene.MENU;
		} else {
			Constants.Current_Scene = Constants.Android_Scene.MENU;
			Application.LoadLevel ("Menus");
		}
	}
	/// <summary>
	/// Spends energy through EnergyManager only when it reports enough to play, then closes the
	/// store as OnBack does but sets the scene flag to GAMEPLAY without loading a level. With too
	/// little energy nothing is spent and the top bar's energy screen opens instead.
	/// </summary>
	public void OnPlayEnergyPressed() {
		if(EnergyManager.HasEnoughEnergyToPlay())
		{
			EnergyManager.UseEnergy();
			backButton.SetActive(false);
			this.gameObject.SetActive(false);
			disableDetails();
			if(OnStoreClosed!=null)
			{
				OnStoreClosed();
			}
			Constants.Current_Scene = Constants.Android_Scene.GAMEPLAY;
		}
		else
		{
			topBar.ShowEnergyScreen();
		}
	}
	/// <summary>
	/// Applies the upgrade for the current selection: item branches key on SelectedValue and gun
	/// branches on SelectedGun. Screen changes reset both to -1, item handlers set only
	/// SelectedValue and gun handlers set only SelectedGun. Each paid branch reads the cost first
	/// and opens the top bar's in-app purchase screen when the balance is short. Otherwise it
	/// upgrades, deducts, and then recomputes the price from the new level, so the panel shows the
	/// cost of the following upgrade.
	/// </summary>
	public void OnUpdate ()
	{
		
		GA.API.Design.NewEvent ("Level" + PreferenceManager.getLevelNumber ().ToString () + ":Upgrade");
		if (SelectedValue == 1) {
			PreferenceManager.upgradeAirGunAttack (CurrentGun, 10);
			GA.API.Design.NewEvent ("Level" + PreferenceManager.getLevelNumber ().ToString () + ":Upgrade" + CurrentGun);
			Current.text = PreferenceManager.getAirGunAttack (CurrentGun).ToString ();
			Next.text = (PreferenceManager.getAirGunAttack (CurrentGun) + 10).ToString ();
		} else if (SelectedValue == 2) {
			// Cost comes from the current airstrike level: level 5 costs 7 + 5*2 = 17 coins, and
			// after the upgrade the panel shows level 6's 7 + 6*3 = 25.
			reqValue = getAirstrikeCost ();
			if (PreferenceManager.getPlayerCoins () >= reqValue) {
				
				GA.API.Design.NewEvent ("Level" + PreferenceManager.getLevelNumber ().ToString () + ":Upgrade:AirGunStrike");
				PreferenceManager.upgradeAirStrikeLevel (1);
				PreferenceManager.decrementPlayerCoins (reqValue);
				
				setPriceAndImage (true, getAirstrikeCost ());
				updateCashCoin ();
				setCurrentAndNext (PreferenceManager.getAirStrikeLevel (), 1);
				
				// StoreTutorial waits for this event to show its completion panel, so it is raised
				// only during the first-run walkthrough.
				if (!PreferenceManager.getStoreTutorialShown()) {
					print ("Call Airstrike upgrade");
					if (OnAirstrikeUpgraded != null) {
						print ("Call Airstrike upgrade");
						OnAirstrikeUpgraded ();
					}
				}
				
			} else {
				topBar.OnInAppPressedCoins ();
			}
		} else if (SelectedValue == 3) {
			
			reqValue = getInvulCost ();
			if (PreferenceManager.getPlayerCoins () >= reqValue) {
				GA.API.Design.NewEvent ("Level" + PreferenceManager.getLevelNumber ().ToString () + ":Upgrade:Invulnerability");
				PreferenceManager.upgradeInvisiabilityLevel (1);
				PreferenceManager.decrementPlayerCoins (reqValue);
				
				setPriceAndImage (true, getInvulCost ());
				updateCashCoin ();
				setCurrentAndNext (PreferenceManager.getInvisiabilityLevel (), 1);
			} else {
				topBar.OnInAppPressedCoins ();
			}
		} else if (SelectedValue == 4) {
			
			reqValue = getMineCost ();

			if (PreferenceManager.getPlayerCoins () >= reqValue) {
				GA.API.Design.NewEvent ("Level" + PreferenceManager.getLevelNumber ().ToString () + ":Upgrade:MinesLevel");
				PreferenceManager.upgradeMinesLevel (1);
				PreferenceManager.decrementPlayerCoins (reqValue);
				
				setPriceAndImage (true, getMineCost ());
				updateCashCoin ();
				setCurrentAndNext (PreferenceManager.getMinesLevel (), 1);
			} else {
				topBar.OnInAppPressedCoins ();
			}
			
		} else if (SelectedValue == 5) {
			
			reqValue = getHealthCost ();

			// Health is the one item here paid in cash; it rises by 10 per purchase, matching the
			// 10-point steps getHealthCost counts.
			if (PreferenceManager.getPlayerCash () >= reqValue) {
				GA.API.Design.NewEvent ("Level" + PreferenceManager.getLevelNumber ().ToString () + ":Upgrade:Health");
				PreferenceManager.UpdatePlayerHealth (10);
				PreferenceManager.decrementPlayerCash (reqValue);
				setPriceAndImage (false, getHealthCost ());
				updateCashCoin ();
				setCurrentAndNext (PreferenceManager.getPlayeHealth (), 10);
			} else {
				topBar.OnInAppPressedCash ();
			}

			
		} else if (SelectedValue == 6) {

			reqValue = getPowerCost ();
			if (PreferenceManager.getPlayerCoins () >= reqValue) {
				GA.API.Design.NewEvent ("Level" + PreferenceManager.getLevelNumber ().ToString () + ":Upgrade:Power");
				// Power rises by 20 per purchase, the step size getPowerCost divides by.
				PreferenceManager.UpdatePlayerPower (20);
				PreferenceManager.decrementPlayerCoins (reqValue);
				
				setPriceAndImage (true, getPowerCost ());
				updateCashCoin ();
				setCurrentAndNext (PreferenceManager.getPlayePower (), 20);
			} else {
				topBar.OnInAppPressedCoins ();
			}
			
		}

		
		// Gun upgrades are paid in cash and raise the gun's rate by its STATCONSTANTS.GunLevelStep
		// entry, which in turn raises getGunUpgradePrice for the next upgrade.
		if (SelectedGun != -1) {
			int price = 0;

			// Gun 1 is upgraded without an unlock check; guns 2-4 are skipped here while locked,
			// and their purchase goes through OnBuy.
			if (SelectedGun == 1) {
				btnBuy.SetActive (false);
				price = getGunUpgradePrice (SelectedGun);
				if (PreferenceManager.getPlayerCash () >= price) {
					PreferenceManager.decrementPlayerCash (price);
					PreferenceManager.upgradeAirGunRate1 (STATCONSTANTS.GunLevelStep [SelectedGun - 1]);
				
					GA.API.Design.NewEvent ("Level" + PreferenceManager.getLevelNumber ().ToString () + ":UpgradeGun1");
					setCurrentAndNext (PreferenceManager.getAirGunRate1 (), 1);
					updateCashCoin ();
					setPriceAndImage (CASH, getGunUpgradePrice (SelectedGun));
					// Tells the tutorial that its gun-upgrade step is done.
					if (!PreferenceManager.getStoreTutorialShown()) {
						if (OnGun1UpgradePressed != null)
							OnGun1UpgradePressed ();
					}

				} else {
					topBar.OnInAppPressedCash ();
				}
				
			} else if (SelectedGun == 2) {
				if (PreferenceManager.getIsGunUnLocked (SelectedGun)) {
					price = getGunUpgradePrice (SelectedGun);
				
					if (PreferenceManager.getPlayerCash () >= price) {
						btnBuy.SetActive (false);
						PreferenceManager.decrementPlayerCash (price);
						PreferenceManager.upgradeAirGunRate2 (STATCONSTANTS.GunLevelStep [SelectedGun - 1]);
						
						GA.API.Design.NewEvent ("Level" + PreferenceManager.getLevelNumber ().ToString () + ":UpgradeGun2");
						setCurrentAndNext (PreferenceManager.getAirGunRate2 (), STATCONSTANTS.GunLevelStep [SelectedGun - 1]);
						updateCashCoin ();
						setPriceAndImage (CASH, getGunUpgradePrice (SelectedGun));
					} else {
						topBar.OnInAppPressedCash ();
					}
				}
				
			} else if (SelectedGun == 3) {
				
				if (PreferenceManager.getIsGunUnLocked (SelectedGun)) {
					price = getGunUpgradePrice (SelectedGun);
					if (PreferenceManager.getPlayerCash () >= price) {
						btnBuy.SetActive (false);
						PreferenceManager.decrementPlayerCash (price);
						PreferenceManager.upgradeAirGunRate3 (STATCONSTANTS.GunLevelStep [SelectedGun - 1]);
						
						
						GA.API.Design.NewEvent ("Level" + PreferenceManager.getLevelNumber ().ToString () + ":UpgradeGun3");
						setCurrentAndNext (PreferenceManager.getAirGunRate3 (), STATCONSTANTS.GunLevelStep [SelectedGun - 1]);
						updateCashCoin ();
						setPriceAndImage (CASH, getGunUpgradePrice (SelectedGun));
					} else {
						topBar.OnInAppPressedCash ();
					}
				}
				
			} else if (SelectedGun == 4) {
				if (PreferenceManager.getIsGunUnLocked (SelectedGun)) {
					price = getGunUpgradePrice (SelectedGun);
				
					if (PreferenceManager.getPlayerCash () >= price) {
						btnBuy.SetActive (false);
						PreferenceManager.decrementPlayerCash (price);
						PreferenceManager.upgradeAirGunRate4 (STATCONSTANTS.GunLevelStep [SelectedGun - 1]);
						GA.API.Design.NewEvent ("Level" + PreferenceManager.getLevelNumber ().ToString () + ":UpgradeGun4");
						setCurrentAndNext (PreferenceManager.getAirGunRate4 (), STATCONSTANTS.GunLevelStep [SelectedGun - 1]);
						updateCashCoin ();
						setPriceAndImage (CASH, getGunUpgradePrice (SelectedGun));
					} else {
						topBar.OnInAppPressedCash ();
					}
				}
				
			}
		}
	}

	/// <summary>
	/// Unlocks the selected gun for its coin price from STATCONSTANTS.gunCoinPrice; an already
	/// unlocked gun is ignored. Unlocking hides that gun's lock overlay and the buy and price UI,
	/// but it does not select the gun or show its upgrade details; tapping the gun again does that.
	/// </summary>
	public void OnBuy ()
	{
		//Buying New Guns
		if (!PreferenceManager.getIsGunUnLocked (SelectedGun)) {
			if (PreferenceManager.getPlayerCoins () >= STATCONSTANTS.gunCoinPrice [SelectedGun - 1]) {
				btnBuy.SetActive (false);
				PreferenceManager.setIsGunUnLocked (SelectedGun, true);
				Locks [SelectedGun - 1].SetActive (false);
				onGunBoughtUIChanges ();
				PreferenceManager.decrementPlayerCoins (STATCONSTANTS.gunCoinPrice [SelectedGun - 1]);
				updateCashCoin ();
				// Guns 2, 3 and 4 are the ones bought with coins, so the achievement is reported
				// once all three are unlocked.
				if (PreferenceManager.getIsGunUnLocked (2) && PreferenceManager.getIsGunUnLocked (3) && PreferenceManager.getIsGunUnLocked (4)) {
					PlayServicesManager.UnlockAchievement ("YOUR_GUN_COLLECTOR_ACHIEVEMENT_ID");
				}
			} else {
				topBar.OnInAppPressedCoins ();
			}
		}
	}

	/// <summary>
	/// Counts OnNext calls made while the tutorial is unfinished. It is never reset, so
	/// OnNextPressed fires at most once per instance, on the second call.
	/// </summary>
	int c;

	public void OnNext ()
	{
		if (!PreferenceManager.getStoreTutorialShown()) {
			c++;
			// After reset leaves the counter on screen 1, the second Next is the move from screen
			// 2 to screen 3.
			if (c == 2) {
				if (OnNextPressed != null) {
					OnNextPressed ();
				}
			}
		}
		SelectedGun = -1;
		// Screens are 1 guns, 2 player, 3 specials.
		if (CurrentScreen < 3) {
			CurrentScreen = CurrentScreen + 1;
		}
		print ("StoreFromMenu:" + Constants.StoreFromMenu);
		if (!Constants.StoreFromMenu) {
			switch (CurrentScreen) {
			case 1:
				break;
			case 2:
				BtnPlay2.SetActive (false);
				BtnPrev.SetActive (true);
				break;
				
			case 3:
				BtnPlay1.SetActive (true);
				BtnNext.SetActive (false);
				break;
			}
		}
		// Moves are local-space tweens over 0.6 s. A Next on screen 3 leaves the counter at 3 and
		// runs the specials case again.
		switch (CurrentScreen) {
		case 2:
			LeanTween.moveLocalY (GunSection, -292, 0.6f);
			LeanTween.moveLocalY (HealthAndPower, 70, 0.6f);
			Title.text = "UPGRADE PLAYER";
			disableDetails ();
			btnBuy.SetActive (false);
			break;
		case 3:
			LeanTween.moveLocalY (HealthAndPower, -292, 0.6f);
			LeanTween.moveLocalY (SpecialPowerSection, -96, 0.6f);
			Title.text = "UPGRADE SPECIALS";
			disableDetails ();
			btnBuy.SetActive (false);
			break;
		}
	}

	/// <summary>
	/// Reverse of OnNext. Screen 1 is restored with world-space moveY, so the gun section returns
	/// to the Y recorded in Start and the player section goes to world Y 400. No layout case is
	/// needed for 3, because the counter is at most 2 after decrementing.
	/// </summary>
	public void OnPrevious ()
	{
		SelectedGun = -1;
		// The floor is the gun screen, 1.
		if (CurrentScreen > 1) {
			CurrentScreen = CurrentScreen - 1;
		}
		print ("StoreFromMenu:" + Constants.StoreFromMenu);
		if (!Constants.StoreFromMenu) {
			switch (CurrentScreen) {
			case 1:
				BtnPrev.SetActive (false);
				BtnNext.SetActive (true);
				BtnPlay1.SetActive (false);
				BtnPlay2.SetActive (true);
				break;
			case 2:
				BtnPlay2.SetActive (false);
				BtnPrev.SetActive (true);
				BtnPlay1.SetActive (false);
				BtnNext.SetActive (true);
				break;
				
			case 3:
				BtnPlay1.SetActive (true);
				BtnNext.SetActive (false);
				BtnPrev.SetActive (true);
				BtnPlay2.SetActive (false);
				break;
			}
		}
		switch (CurrentScreen) {
		case 1:
			LeanTween.moveY (HealthAndPower, 400f, 0.6f);
			LeanTween.moveY (GunSection, OrignalGunSection.y, 0.6f);
			Title.text = "SELECT GUNS";
			disableDetails ();
			break;
		case 2:
			LeanTween.moveLocalY (SpecialPowerSection, 400f, 0.6f);
			LeanTween.moveLocalY (HealthAndPower, 70, 0.6f);
			Title.text = "UPGRADE PLAYER";
			disableDetails ();
			break;
		}

	}

	/// <summary>
	/// Gun 1 needs no unlock. Selecting it stores it as the selected gun and shows its cash upgrade
	/// price, with the rate going up by 1 in the current/next display.
	/// </summary>
	public void OnGun1 ()
	{
		if (!PreferenceManager.getStoreTutorialShown()) {
			if (OnGun1Pressed != null) {
				OnGun1Pressed ();
			}
		}
		SelectedGun = 1;
		setTitleAndDetail ("Barrel Machine Gun", "Upgrade Attack and Fire rate");
		setGunSelected (SelectedGun);
		btnBuy.SetActive (false);
		setPriceAndImage (CASH, getGunUpgradePrice (1));
		setCurrentAndNext (PreferenceManager.getAirGunRate1 (), 1);
		UpdateBtn.gameObject.SetActive (true);
		btnBuy.SetActive (false);
	}
	
	/// <summary>
	/// A locked gun shows its coin purchase price and the buy button, with blank stats, and is not
	/// stored as selected. An unlocked gun becomes the stored selected gun and shows its cash
	/// upgrade price, with the next rate raised by GunLevelStep. OnGun3 and OnGun4 follow the same
	/// pattern.
	/// </summary>
	public void OnGun2 ()
	{
		SelectedGun = 2;
		setTitleAndDetail ("Vicker M2", "Upgrade Attack and Fire rate");
		if (!PreferenceManager.getIsGunUnLocked (SelectedGun)) {
			btnBuy.SetActive (true);
			setTitleAndDetail ("Vicker M2", "Buy to Use");
			UpdateBtn.gameObject.SetActive (false);
			setPriceAndImage (COIN, STATCONSTANTS.gunCoinPrice [SelectedGun - 1]);
			Current.text = Next.text = "-";
		} else {
			setCurrentAndNext (PreferenceManager.getAirGunRate2 (), STATCONSTANTS.GunLevelStep [SelectedGun - 1]);
			setGunSelected (SelectedGun);
			UpdateBtn.gameObject.SetActive (true);
			btnBuy.SetActive (false);
			setTitleAndDetail ("Vicker M2", "Upgrade Attack and Fire rate");
			setPriceAndImage (CASH, getGunUpgradePrice (2));
			print ("Gun Selected :  " + PreferenceManager.getSelectedGun ());
		}
	}
	
	public void OnGun3 ()
	{
		SelectedGun = 3;
		setTitleAndDetail ("GUN 3", string.Empty);
		if (!PreferenceManager.getIsGunUnLocked (SelectedGun)) {
			btnBuy.SetActive (true);
			setTitleAndDetail ("Twin FallOut Machine", "Buy to Use");
			UpdateBtn.gameObject.SetActive (false);
			setPriceAndImage (COIN, STATCONSTANTS.gunCoinPrice [SelectedGun - 1]);
			Current.text = Next.text = "-";
		} else {
			setCurrentAndNext (PreferenceManager.getAirGunRate3 (), STATCONSTANTS.GunLevelStep [SelectedGun - 1]);
			setGunSelected (SelectedGun);
			UpdateBtn.gameObject.SetActive (true);
			btnBuy.SetActive (false);
			setTitleAndDetail ("Twin FallOut Machine", "Upgrade Attack and Fire rate");
			setPriceAndImage (CASH, getGunUpgradePrice (3));
		}
	}
	
	public void OnGun4 ()
	{
		SelectedGun = 4;
		setTitleAndDetail ("GUN 4", string.Empty);
		if (!PreferenceManager.getIsGunUnLocked (SelectedGun)) {
			btnBuy.SetActive (true);
			setTitleAndDetail ("Double Barrel Ultimate", "Buy to Use");
			UpdateBtn.gameObject.SetActive (false);
			setPriceAndImage (COIN, STATCONSTANTS.gunCoinPrice [SelectedGun - 1]);
			Current.text = Next.text = "-";
		} else {
			setCurrentAndNext (PreferenceManager.getAirGunRate4 (), STATCONSTANTS.GunLevelStep [SelectedGun - 1]);
			setGunSelected (SelectedGun);
			setTitleAndDetail ("Double Barrel Ultimate", "Upgrade Attack and Fire rate");
			UpdateBtn.gameObject.SetActive (true);
			btnBuy.SetActive (false);
			setPriceAndImage (CASH, getGunUpgradePrice (4));
			
		}
	}
	
	/// <summary>
	/// Item handlers share one shape: price with its currency icon, title, current/next levels and
	/// the update button, then the SelectedValue code that OnUpdate branches on. Of these handlers,
	/// only the airstrike one notifies the tutorial.
	/// </summary>
	public void OnAirStrike ()
	{
		setPriceAndImage (COIN, getAirstrikeCost ());
		setTitleAndDetail ("AIRSTRIKE", string.Empty);
		UpdateBtn.gameObject.SetActive (true);
		btnBuy.SetActive (false);
		setCurrentAndNext (PreferenceManager.getAirStrikeLevel (), 1);
		SelectedValue = 2;
		if (!PreferenceManager.getStoreTutorialShown()) {
			if (OnAirstrikePressed != null) {
				OnAirstrikePressed ();
			}
		}
	}
	
	public void OnInvulnerability ()
	{
		setPriceAndImage (COIN, getInvulCost ());
		setTitleAndDetail ("INVULNERABILITY", "Spider hit has no\neffect");
		UpdateBtn.gameObject.SetActive (true);
		btnBuy.SetActive (false);
		setCurrentAndNext (PreferenceManager.getInvisiabilityLevel (), 1);
		SelectedValue = 3;
	}
	
	public void OnMineBomb ()
	{
		setPriceAndImage (COIN, getMineCost ());
		setTitleAndDetail ("MINES", string.Empty);
		UpdateBtn.gameObject.SetActive (true);
		btnBuy.SetActive (false);
		setCurrentAndNext (PreferenceManager.getMinesLevel (), 1);
		SelectedValue = 4;
	}
	
	public void OnHealth ()
	{
		setPriceAndImage (CASH, getHealthCost ());
		setTitleAndDetail ("Player Health", "Increase in-game player\nhealth");
		UpdateBtn.gameObject.SetActive (true);
		btnBuy.SetActive (false);
		setCurrentAndNext (PreferenceManager.getPlayeHealth (), 10);
		SelectedValue = 5;
	}
	
	public void OnPower ()
	{
		setPriceAndImage (COIN, getPowerCost ());
		setTitleAndDetail ("Power Capacity", "Increase in-game power\ncapacity");
		UpdateBtn.gameObject.SetActive (true);
		btnBuy.SetActive (false);
		setCurrentAndNext (PreferenceManager.getPlayePower (), 20);
		SelectedValue = 6;
	}
	
	
	
	
	public UnityEngine.TextMesh txtCoin;
	public UnityEngine.TextMesh txtCash;
	int reqValue;
	int reqCoins;
	
	/// <summary>
	/// Called after each deduction so the balance texts match the values stored in
	/// PreferenceManager.
	/// </summary>
	public void updateCashCoin ()
	{
		txtCash.text = PreferenceManager.getPlayerCash().ToString ();
		txtCoin.text = PreferenceManager.getPlayerCoins().ToString ();
	}

	#region PricePanel UI
	public GameObject ImagePricePanel;
	public GameObject imgCoin;
	public GameObject imgCash;
	public TextMesh txtPrice;

	public GameObject CurrentTitle;
	public GameObject NextTitle;

	/// <summary>
	/// coinItem picks the icon: the coin image when true, the cash image when false, so exactly one
	/// of the two is shown.
	/// </summary>
	public void setPriceAndImage (bool coinItem, int price)
	{
		ImagePricePanel.SetActive (true);
		imgCoin.SetActive (coinItem);
		imgCash.SetActive (!coinItem);
		txtPrice.text = price.ToString ();
	}

	/// <summary>
	/// Hides the purchase UI after a gun is bought; the cash icon is left as it was.
	/// </summary>
	public void onGunBoughtUIChanges ()
	{
		btnBuy.SetActive (false);
		ImagePricePanel.SetActive (false);
		imgCoin.SetActive (false);
	}

	/// <summary>
	/// 700 cash plus 700 per 10-point step above 100 health: health 100 costs 700 and health 130
	/// costs 700 + 3*700 = 2800. Integer division drops partial steps, so health 125 counts as 2
	/// steps and costs 2100.
	/// </summary>
	public int getHealthCost ()
	{
		int cost = 700 + ((PreferenceManager.getPlayeHealth () - 100) / 10) * 700;
		return cost;
	}
	
	/// <summary>
	/// 10 coins plus 10 per 20-point step above 100 power: power 140 costs 10 + 2*10 = 30.
	/// </summary>
	public int getPowerCost ()
	{
		int cost = 10 + (PreferenceManager.getPlayePower () - 100) / 20 * 10;
		return cost;
	}
	
	/// <summary>
	/// Base of 7 coins plus the level times a tier multiplier from getPowerCoinStep. The multiplier
	/// applies to the whole level, so the cost jumps at tier edges: level 5 costs 17, level 6 costs
	/// 25, level 11 costs 40 and level 12 costs 55.
	/// </summary>
	public int getAirstrikeCost ()
	{
		int cost = 7 + (PreferenceManager.getAirStrikeLevel () * (getPowerCoinStep (PreferenceManager.getAirStrikeLevel ())));
		return cost;
	}
	
	/// <summary>
	/// Same formula as getAirstrikeCost with a base of 9: level 0 costs 9 and level 6 costs 9 + 18
	/// = 27.
	/// </summary>
	public int getMineCost ()
	{
		int cost = 9 + (PreferenceManager.getMinesLevel () * (getPowerCoinStep (PreferenceManager.getMinesLevel ())));
		return cost;
	}
	
	/// <summary>
	/// Same formula with a base of 11: level 3 costs 11 + 3*2 = 17.
	/// </summary>
	public int getInvulCost ()
	{
		int cost = 11 + (PreferenceManager.getInvisiabilityLevel () * (getPowerCoinStep (PreferenceManager.getInvisiabilityLevel ())));
		return cost;
	}

	public TextMesh txtTitle;
	public TextMesh txtItemDetail;
	public GameObject btnBuy;

	/// <summary>
	/// Also re-shows the title and detail texts that disableDetails hides on every screen change.
	/// </summary>
	public void setTitleAndDetail (string title, string detail)
	{
		txtTitle.gameObject.SetActive (true);
		txtItemDetail.gameObject.SetActive (true);
		txtTitle.text = title;
		txtItemDetail.text = detail;
						
	}
	#endregion
	/// <summary>
	/// Clears the detail pane on screen changes and when the store closes. Setting SelectedValue to
	/// -1 keeps a later OnUpdate from upgrading an item chosen on another screen.
	/// </summary>
	void disableDetails ()
	{
		UpdateBtn.gameObject.SetActive (false);
		ImagePricePanel.SetActive (false);
		SelectedValue = -1;
		Current.text = Next.text = "-";
		Current.gameObject.SetActive (false);
		Next.gameObject.SetActive (false);
		
		txtTitle.gameObject.SetActive (false);
		txtItemDetail.gameObject.SetActive (false);
	}
	
	/// <summary>
	/// next is the increment, not the next value: health 120 with a step of 10 shows 120 and 130.
	/// Also shows the Current and Next labels that reset hides.
	/// </summary>
	void setCurrentAndNext (int current, int next)
	{
		NextTitle.gameObject.SetActive (true);
		CurrentTitle.gameObject.SetActive (true);
		Current.gameObject.SetActive (true);
		Next.gameObject.SetActive (true);
		Current.text = current.ToString ();
		Next.text = (current + next).ToString ();
	}
	
	/// <summary>
	/// Coin multiplier tiers: 2 below level 6, 3 for levels 6-11 and 4 from level 12 up.
	/// </summary>
	int getPowerCoinStep (int powerLevel)
	{
		if (powerLevel >= 12)
			return 4;
		else if (powerLevel >= 6)
			return 3;
		else
			return 2;
	}
	
	/// <summary>
	/// Set to 1 through reset and OnPrevious each time the store is enabled, whatever screen it was
	/// left on.
	/// </summary>
	int CurrentScreen = 1;
	public GameObject BtnPlay1;
	public GameObject BtnPlay2;
	public GameObject BtnNext, BtnPrev, BtnBack;

	public GameObject CoinBuyPanel;

	/// <summary>
	/// Indexed by gun id - 1. checkGunsUnlocked reads entries 0-3, so the array needs at least four
	/// entries.
	/// </summary>
	public GameObject[] Locks;
	/// <summary>
	/// Show Selected Gun on Gun ScreeN
	/// </summary>
	public GameObject[] Selected;

	//Lock
	public void checkGunsUnlocked ()
	{
		// A lock overlay stays visible while its gun is still locked.
		for (int i = 0; i < 4; i++) {
			Locks [i].SetActive (!PreferenceManager.getIsGunUnLocked (i + 1));
		}
	}

	/// <summary>
	/// Activates only the marker at index (stored selected gun - 1); a stored id outside 1-4 leaves
	/// every marker hidden.
	/// </summary>
	public void checkGunSelected ()
	{
		bool isAnySelected = false;
		for (int i=0; i<4; i++) {
			if (PreferenceManager.getSelectedGun () == (i + 1)) {
				Selected [i].SetActive (true);
				isAnySelected = true;
			} else {
				Selected [i].SetActive (false);
			}
		}
		
	}

	/// <summary>
	/// Stores the choice first, because checkGunSelected reads it back from PreferenceManager to
	/// place the marker.
	/// </summary>
	public void setGunSelected (int id)
	{
		PreferenceManager.setSelectedGun (id);
		checkGunSelected ();
	}

#region Setting Prices

	/// <summary>
	/// Base price plus one price step for every 3.5 rate points above 35, truncated toward zero by
	/// the int cast. With a base of 500 and a step of 20, rate 42 gives (42/3.5 - 10)*20 = 40, so
	/// 540. Rate 35 costs exactly the base, and lower rates cost less.
	/// </summary>
	public int getGunUpgradePrice (int id)
	{
		int defaultPrice = STATCONSTANTS.GunRateBasePrice [id - 1]; 
		int gunrate = getAirgunRate (id);
		int gunStepPrice = STATCONSTANTS.GunRatePriceStep [id - 1];
		double stepCost = ((double)gunrate / 3.5 - 10d) * gunStepPrice;
		int finalPrice = (int)(defaultPrice + stepCost);
		return finalPrice;
	}
	
	/// <summary>
	/// Maps a gun id to its stored rate; any id other than 1-4 returns -1.
	/// </summary>
	public int getAirgunRate (int id)
	{
		if (id == 1)
			return PreferenceManager.getAirGunRate1 ();
		else if (id == 2) {
			return PreferenceManager.getAirGunRate2 ();
		} else if (id == 3) {
			return PreferenceManager.getAirGunRate3 ();
		} else if (id == 4) {
			return PreferenceManager.getAirGunRate4 ();
		}
		return -1;
	}
	#endregion


	public GameObject tutorial;
	public StoreTutorial tutScript;
	public TopBarScript topBar;
	public GameObject backButton;
	
}
