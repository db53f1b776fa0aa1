/*
 * Plays new and returning players through level ends, the store and its tutorial, in-app offers,
 * rate-us, energy and XP, and checks what each saves to the prefs and sends to play services. The
 * helpers set up state for the tests. SaveHealth writes health as a change from the saved value,
 * and TurnEnergyClockBack makes the saved refill time older. LoseARound resets the engine but
 * keeps the prefs, so a returning level-2 player with 10 health taps Play and dies. The
 * constructor turns ads on and treats the store as opened from gameplay, which decides whether the
 * store shows its Back, Next and Previous buttons.
 */
using System;
using UnityEngine;
using Xunit;

public class ProgressTests : GameTest
{
	public ProgressTests()
	{
		// These flags are static, so each test sets them here rather than inheriting them from an
		// earlier test.
		InAppHandler.areAdsDisabled = false;
		Constants.StoreFromMenu = false;
	}

	static StoreScript Store()
	{
		return Get<StoreScript>("Store");
	}

	/// <summary>Saves the player's health upgrade as the given value.</summary>
	static void SaveHealth(int health)
	{
		// UpdatePlayerHealth adds to the saved value, so the method passes the difference. For
		// example, going from a saved 130 to 10 passes -120.
		PreferenceManager.UpdatePlayerHealth(health - PreferenceManager.getPlayeHealth());
	}

	/// <summary>Moves the saved energy refill clock back by the given minutes.</summary>
	static void TurnEnergyClockBack(double minutes)
	{
		// The refill time is saved as a tick count in a string. Subtracting the ticks for the
		// given minutes makes the last refill look that much older.
		long saved = long.Parse(PlayerPrefs.GetString("EnergyRefillTime"));
		PlayerPrefs.SetString("EnergyRefillTime", (saved - TimeSpan.FromMinutes(minutes).Ticks).ToString());
	}

	/// <summary>A returning player at level 2 with little health taps Play and is killed: a failed level end.</summary>
	static void LoseARound()
	{
		Engine.Reset();
		SaveHealth(10);
		LaunchReturning(2);
		// At 10 health, 25 seconds is long enough for the wave to kill the player, so the level
		// ends as FAILED.
		Do("tap BtnPlay2", "wait 25");
		Assert.Equal("FAILED", Text("Title"));
	}

	[Fact]
	public void LevelEndPaysAndSavesTheRoundNextWalksOnToTheStoreAndRetryAfterADeathReloads()
	{
		// With the counter at 1, the completed round does not show RateUs, but the failure later
		// in this test does.
		Constants.RATEUS_COUNTER = 1;
		PlayFirstRound();
		Assert.Equal("COMPLETED", Text("Title"));
		int cash = int.Parse(Text("CashText"));
		// Stage cash: 0.5 to 0.7 of the health of the 15 soldiers killed (10.1 each at level 1).
		Assert.InRange(cash - Constants.killBonus, (int)(0.5f * 15 * 10.1f), (int)(0.7f * 15 * 10.1f));
		// The kill bonus is at least 5 per soldier.
		Assert.True(Constants.killBonus >= 15 * 5);
		Assert.Equal(cash, PreferenceManager.getPlayerCash());
		// Level completed at full health: 1 + 1 coins, on top of 10 less the power refill.
		Assert.Equal("2", Text("CoinsText"));
		Assert.Equal(11, PreferenceManager.getPlayerCoins());
		Assert.True(PreferenceManager.getPlayerXP() > 0);
		Assert.Contains("ACHIEVEMENT_ID_UNTOUCHABLE_1", Social.Achievements);
		Assert.False(Shown("RateUs"));

		Do("tap BtnNext", "wait 8");
		Assert.False(Shown("LevelEnd"));
		Assert.True(Vector3.Distance(Find("Player").transform.position, Find("StartPosition2").transform.position) <= 3);
		Assert.True(Shown("Store"));

		// The rate-us counter has already counted the completed round, so this failure shows the
		// dialog.
		LoseARound();
		Assert.True(Logged("Level2:Failure"));
		Assert.True(Shown("RateUs"));
		Assert.True(Shown("BtnRetry"));
		Assert.False(Shown("BtnNext"));
		Do("tap BtnRetry");
		// Retry goes through the loading scene, which reaches gameplay and opens the store within
		// 8 seconds.
		Assert.Equal(Constants.SceneName.Loading, Application.loadedLevelName);
		Do("wait 8");
		Assert.Equal(Constants.SceneName.Gameplay, Application.loadedLevelName);
		Assert.True(Shown("Store"));
	}

	[Fact]
	public void StoreBuysUpgradesNavigatesWithinThreeScreensPlaysOnEnergyAndSendsShortPlayersToInApp()
	{
		// The coins add up to 10 starting + 109 = 119: 100 for Gun2 leaves 19, 10 for power leaves
		// 9, and the airstrike takes the rest. The 900 cash pays 200 for the Gun2 upgrade and 700
		// for health.
		PreferenceManager.incrementPlayerCoins(109);
		PreferenceManager.incrementPlayerCash(900);
		LaunchReturning();
		Assert.Equal("SELECT GUNS", Store().Title.text);
		Do("tap Gun2");
		Assert.True(Shown("BtnBuy"));
		Assert.Equal("100", Text("txtPrice"));
		// Tapping Gun2 again after buying it selects that gun, so BtnUpdate then upgrades it.
		Do("tap BtnBuy", "tap Gun2", "tap BtnUpdate");
		Assert.True(PreferenceManager.getIsGunUnLocked(2));
		Assert.Equal(2, PreferenceManager.getSelectedGun());
		Assert.Equal(37, PreferenceManager.getAirGunRate2());
		Assert.Equal("39", Store().Next.text);
		Assert.Equal(19, PreferenceManager.getPlayerCoins());
		Assert.Equal(700, PreferenceManager.getPlayerCash());
		Do("tap Gun1");
		Assert.Equal(1, PreferenceManager.getSelectedGun());

		Do("tap BtnStoreNext");
		Assert.Equal("UPGRADE PLAYER", Store().Title.text);
		Do("tap BtnHealth", "tap BtnUpdate", "tap BtnPower", "tap BtnUpdate");
		Assert.Equal(110, PreferenceManager.getPlayeHealth());
		Assert.Equal(120, PreferenceManager.getPlayePower());
		Assert.Equal(0, PreferenceManager.getPlayerCash());
		Assert.Equal(9, PreferenceManager.getPlayerCoins());

		Do("tap BtnStoreNext");
		Assert.Equal("UPGRADE SPECIALS", Store().Title.text);
		Do("tap BtnAirstrikeUpg", "tap BtnUpdate");
		Assert.Equal(2, PreferenceManager.getAirStrikeLevel());
		Assert.Equal("0", Store().txtCoin.text);
		// With 0 coins, another upgrade opens the coins offer instead of buying.
		Do("tap BtnUpdate");
		Assert.True(Shown("CoinsPanel"));
		Do("tap BtnCloseInApp");

		// From gameplay the store hides Next on the specials screen and Previous on the guns screen;
		// the menu's store keeps both, so those presses past the ends call the handlers.
		Store().OnNext();
		// OnNext on the specials screen left it where it was, so one Previous lands on the player
		// screen.
		Do("tap BtnStorePrev");
		Assert.Equal("UPGRADE PLAYER", Store().Title.text);
		// With 0 cash, the health upgrade opens the cash offer and health stays at 110.
		Do("tap BtnHealth", "tap BtnUpdate");
		Assert.True(Shown("CashPanel"));
		Assert.Equal(110, PreferenceManager.getPlayeHealth());
		Do("tap BtnCloseInApp", "tap BtnStorePrev");
		Assert.Equal("SELECT GUNS", Store().Title.text);
		Assert.True(Shown("BtnPlay2"));
		Store().OnPrevious();
		// OnPrevious on the guns screen also stayed put, so one Next reaches the player screen.
		Do("tap BtnStoreNext");
		Assert.Equal("UPGRADE PLAYER", Store().Title.text);

		Do("tap BtnStoreNext", "tap BtnPlay");
		Assert.False(Shown("Store"));
		Assert.True(Shown("SpawnManager1"));
		// Starting a round from the store spends one energy.
		Assert.Equal(EnergyManager.MAX_ENERGY - 1, PlayerPrefs.GetInt("Energy"));

		Engine.Reset();
		PlayerPrefs.SetInt("Energy", 0);
		LaunchReturning();
		// With no energy, Play opens the energy panel instead of starting the round.
		Do("tap BtnPlay2");
		Assert.True(Shown("EnergyPanel"));
		Do("tap BtnCloseEnergy");
		Assert.False(Shown("EnergyPanel"));
		Assert.True(Shown("Store"));
		// The store opened from gameplay hides Back; its handler leads to the menu.
		Store().OnBack();
		// One engine step lets the menu scene load that OnBack asked for take effect.
		Engine.Step();
		Assert.Equal(Constants.SceneName.Menu, Application.loadedLevelName);
	}

	[Fact]
	public void StoreTutorialLetsOnlyThePointedButtonReactAndIsSavedShownForLaterVisits()
	{
		// Only the game tutorial is saved as shown, so the launch opens the store tutorial's
		// welcome dialog with Back hidden.
		PreferenceManager.setGameTutorialShowin();
		Launch();
		Assert.True(Shown("WelcomeDialog"));
		Assert.False(Shown("BtnBack"));
		// Gun2 and BtnStoreNext are not the buttons the tutorial points to at this step, so
		// tapping them changes nothing.
		Do("tap BtnWelcomeContinue", "tap BtnGunContinue", "tap Gun2", "tap BtnStoreNext");
		Assert.False(Shown("BtnBuy"));
		Assert.Equal("SELECT GUNS", Store().Title.text);
		Do("tap Gun1", "tap BtnUpdate");
		Assert.Equal(21, PreferenceManager.getAirGunRate1());
		Assert.True(Shown("PowerUpgradePanel"));
		// In this sequence Play does not start a round, so the store stays open on the specials
		// screen.
		Do("tap BtnPowerContinue", "tap BtnStoreNext", "tap BtnStoreNext", "tap BtnShieldUpg", "tap BtnPlay");
		Assert.False(Shown("PowerUpgradePanelTwo"));
		Assert.Equal("UPGRADE SPECIALS", Store().Title.text);
		Assert.True(Shown("Store"));
		Assert.False(Shown("txtTitle"));
		// The store tutorial is only saved as shown after the airstrike upgrade completes it.
		Assert.False(PreferenceManager.getStoreTutorialShown());
		Do("tap BtnAirstrikeUpg", "tap BtnUpdate");
		Assert.Equal(2, PreferenceManager.getAirStrikeLevel());
		Assert.True(Shown("TutorialCompletePanel"));
		Assert.True(PreferenceManager.getStoreTutorialShown());
		Do("tap BtnTutorialDone");
		// After Done, every listed button has its collider enabled again and takes taps.
		foreach (string button in new[] { "Gun2", "BtnHealth", "BtnShieldUpg", "BtnMinesUpg", "BtnStorePrev", "BtnBack", "BtnPlay" })
			Assert.True(Find(button).collider.enabled, button);

		// The engine reset keeps the saved prefs, so this launch opens the store without its
		// tutorial.
		Engine.Reset();
		Launch();
		Assert.True(Shown("Store"));
		Assert.False(Shown("StoreTutorial"));
		Do("tap Gun2");
		Assert.True(Shown("BtnBuy"));
		// The menu opens the same store with its back button.
		Constants.StoreFromMenu = true;
		// Turning the store off and on again makes it set up its buttons for the changed
		// StoreFromMenu flag.
		Find("Store").SetActive(false);
		Find("Store").SetActive(true);
		Assert.True(Shown("BtnBack"));
		Do("tap BtnBack");
		Assert.False(Shown("Store"));
		Constants.StoreFromMenu = false;
	}

	[Fact]
	public void InAppOffersCreditNothingUnpaidAndOnceWhenPaidAndAdRemovalIsRestored()
	{
		LaunchReturning();
		Do("tap BtnBuyCoins");
		Assert.True(Shown("CoinsPanel"));
		Assert.False(Shown("CashPanel"));
		// While unpaid, the coins stay at the starting 10 and the failure is logged.
		Do("tap BtnCoins1");
		Assert.Equal(10, PreferenceManager.getPlayerCoins());
		Assert.True(Logged("purchaseFailedEvent"));
		GoogleIAB.MarkPaidForTest(InAppHandler.InAppID_Coins1);
		// Two taps once paid credit 25 only once: 10 + 25 = 35.
		Do("tap BtnCoins1", "tap BtnCoins1");
		Assert.Equal(35, PreferenceManager.getPlayerCoins());
		Assert.Equal("35", Text("coinCurrency"));

		// Ten coins spent on power capacity show when the screen opens again.
		Do("tap BtnCloseInApp", "tap BtnStoreNext", "tap BtnPower", "tap BtnUpdate", "tap BtnBuyCash");
		Assert.True(Shown("CashPanel"));
		Assert.Equal("25", Text("coinCurrency"));
		// The unpaid cash offer credits nothing.
		Do("tap BtnCash1");
		Assert.Equal(0, PreferenceManager.getPlayerCash());
		GoogleIAB.MarkPaidForTest(InAppHandler.InAppID_Cash1);
		Do("tap BtnCash1");
		Assert.Equal(50000, PreferenceManager.getPlayerCash());
		Assert.Equal("50000", Text("cashCurrency"));

		Do("tap BtnRemoveAds");
		Assert.False(InAppHandler.areAdsDisabled);
		GoogleIAB.MarkPaidForTest(InAppHandler.InAppID_AdRemoval);
		Do("tap BtnRemoveAds");
		Assert.True(InAppHandler.areAdsDisabled);
		// Clearing the flag first shows that RestorePurchases on its own sets it again from the
		// paid ad removal.
		InAppHandler.areAdsDisabled = false;
		InAppHandler.RestorePurchases();
		Assert.True(InAppHandler.areAdsDisabled);
		Assert.False(Logged("Exception"));
	}

	[Fact]
	public void LevelEndSavesXpFromKillsAndHeadShotsAndTheStoreTopBarShowsTheLevelUp()
	{
		PlayFirstRound();
		Assert.True(Constants.kill_count_headshot > 0);
		// Each of the 15 kills gives 10 XP, and each headshot adds 20.
		int xp = 15 * 10 + Constants.kill_count_headshot * 20;
		Assert.Equal(xp, PreferenceManager.getPlayerXP());
		Assert.False(Shown("LevelUpPanel"));

		Do("tap BtnNext", "wait 8");
		// The top bar in the store scene applies the level-up that the level end saved, showing
		// level 1 and its panel.
		Assert.Equal(1, PreferenceManager.getXpLevel());
		Assert.Equal("1", Text("txtPlayerLevel"));
		Assert.True(Shown("LevelUpPanel"));
		// Level 1 runs from 100 to 400 XP.
		Assert.Equal((xp - 100) / 300f, Get<TopBarScript>("TopBar").xpBar.transform.localScale.x, 3);
		Assert.Equal(xp, Social.Scores[AchievementsList.Leaderboard_Best_Soldiers]);
		Do("tap BtnCloseLevelUp");
		Assert.False(Shown("LevelUpPanel"));

		// A store opened after a scene load shows the saved level.
		Engine.Reset();
		LaunchReturning(2);
		Assert.Equal("1", Text("txtPlayerLevel"));
	}

	[Fact]
	public void PlayServicesGetTheLevelScoreAndTheShotAchievements()
	{
		PlayFirstRound();
		// The level score sent after the first round is 2.
		Assert.Equal(2, Social.Scores["YOUR_LEADERBOARD_ID"]);
		Assert.Contains(AchievementsList.Head_Shot, Social.Achievements);
	}

	[Fact]
	public void RateUsYesPaysAndOpensTheMarketMaybeHidesAndDontShowStopsTheCount()
	{
		Constants.RATEUS_COUNTER = 2;
		LoseARound();
		Assert.True(Shown("RateUs"));
		int coins = PreferenceManager.getPlayerCoins();
		Do("tap BtnRateYes");
		Assert.True(Logged("market://details?id="));
		Assert.True(PreferenceManager.HasRatedUs);
		Assert.Equal(coins + 20, PreferenceManager.getPlayerCoins());
		Assert.False(Shown("RateUs"));

		PreferenceManager.HasRatedUs = false;
		Constants.RATEUS_COUNTER = 2;
		LoseARound();
		Do("tap BtnRateMaybe");
		Assert.False(Shown("RateUs"));
		Assert.False(PreferenceManager.HasRatedUs);

		Constants.RATEUS_COUNTER = 2;
		LoseARound();
		Do("tap BtnRateNever");
		Assert.False(Shown("RateUs"));
		Assert.True(PreferenceManager.HasRatedUs);
		LoseARound();
		Assert.Equal(3, Constants.RATEUS_COUNTER);
		Assert.False(Shown("RateUs"));
	}

	[Fact]
	public void LeavingTheAppSchedulesTheEnergyReminderAndComingBackCancelsIt()
	{
		EnergyManager.UseEnergy();
		TurnEnergyClockBack(100 / 60.0);
		LaunchReturning();
		Do("pause");
		// One energy short, 100 seconds waited: full again in 500 seconds.
		string exit = log.Find(line => line.StartsWith("Android: com.velmevo.fuelPushManager.MainActivity.appExit("));
		// The first argument of the logged call is the delay in milliseconds: 500 seconds is
		// 500000, and the lower bound leaves room for the seconds the launch runs.
		Assert.InRange(int.Parse(exit.Split('(', ',')[1]), 495000, 500000);
		log.Clear();
		// Resuming stops the reminder service.
		Do("resume");
		Assert.True(Logged("Android: com.velmevo.fuelPushManager.MainActivity.StopService()"));
	}

	[Fact]
	public void StorePricesFollowTheirWorkedExamplesAndStepUpAtPowerLevelsSixAndTwelve()
	{
		LaunchReturning();
		StoreScript store = Store();
		Assert.Equal(700, store.getHealthCost());
		SaveHealth(130);
		Assert.Equal(2800, store.getHealthCost());
		Assert.Equal(10, store.getPowerCost());
		PreferenceManager.UpdatePlayerPower(60);
		Assert.Equal(40, store.getPowerCost());

		// The airstrike level starts at 1, so these raises reach levels 5, 6, 11 and 12. The cost
		// steps up past 5 and past 11.
		PreferenceManager.upgradeAirStrikeLevel(4);
		Assert.Equal(17, store.getAirstrikeCost());
		PreferenceManager.upgradeAirStrikeLevel(1);
		Assert.Equal(25, store.getAirstrikeCost());
		PreferenceManager.upgradeAirStrikeLevel(5);
		Assert.Equal(40, store.getAirstrikeCost());
		PreferenceManager.upgradeAirStrikeLevel(1);
		Assert.Equal(55, store.getAirstrikeCost());

		// Base 200 plus (rate / 3.5 - 10) steps of 150, truncated.
		Assert.Equal(200, store.getGunUpgradePrice(2));
		PreferenceManager.upgradeAirGunRate2(7);
		// Adding 7 to the rate adds 7 / 3.5 = 2 steps, so the price is 200 + 2 × 150 = 500.
		Assert.Equal(500, store.getGunUpgradePrice(2));
	}

	[Fact]
	public void XpThresholdsGrowWithTheSquareOfTheLevelAndOneUpdateRaisesEveryLevelPassed()
	{
		// Level n's upper XP bound is 100 × (n + 1)²: 100 at level 0, then 400, 900 and 1600.
		Assert.Equal(100, STATCONSTANTS.getCurrentMaxXp());
		Assert.Equal(0, STATCONSTANTS.getPrevMaxXp());
		PreferenceManager.updatePlayerXP(99);
		STATCONSTANTS.updateXpLevel();
		Assert.Equal(0, PreferenceManager.getXpLevel());
		Assert.False(TopBarScript.ShouldShowLevelUp);

		// At 99 + 901 = 1000 XP, one update passes 100, 400 and 900, so the level jumps from 0 to
		// 3, whose range runs from 900 to 1600.
		PreferenceManager.updatePlayerXP(901);
		STATCONSTANTS.updateXpLevel();
		Assert.Equal(3, PreferenceManager.getXpLevel());
		Assert.True(TopBarScript.ShouldShowLevelUp);
		Assert.Equal(1600, STATCONSTANTS.getCurrentMaxXp());
		Assert.Equal(900, STATCONSTANTS.getPrevMaxXp());
		// The leaderboard receives the total XP.
		Assert.Equal(1000, Social.Scores[AchievementsList.Leaderboard_Best_Soldiers]);
	}

	[Fact]
	public void StageBonusRewardsHealthAndBossLevelsAndKillBonusIsNotPaidTwice()
	{
		LevelManager level1 = new LevelManager();
		// At level 1, 70 health or more earns 2 and anything lower earns 1.
		Assert.Equal(2, level1.calculateStagebonus(70));
		Assert.Equal(1, level1.calculateStagebonus(69.9f));
		PreferenceManager.setLevelNumber(10);
		LevelManager boss = new LevelManager();
		// At level 10, each result is 2 higher than at level 1.
		Assert.Equal(4, boss.calculateStagebonus(100));
		Assert.Equal(3, boss.calculateStagebonus(10));
		// The saved level goes back to 1 so that the round below is the first level.
		PreferenceManager.setLevelNumber(1);

		PlayFirstRound();
		Assert.True(Constants.killBonus > 0);
		int cash = PreferenceManager.getPlayerCash();
		PreferenceManager.setStoreTutorialShowin();
		SaveHealth(10);
		// The level-2 loss earns no cash, and the kill bonus from the first round is not paid
		// again.
		Do("tap BtnNext", "wait 8", "tap BtnPlay2", "wait 25");
		Assert.Equal("FAILED", Text("Title"));
		Assert.Equal("0", Text("CashText"));
		Assert.Equal(cash, PreferenceManager.getPlayerCash());
	}

	[Fact]
	public void EnergyStartsFullIsSpentOneARoundAndComesBackOneEveryTenMinutes()
	{
		Assert.True(EnergyManager.HasEnoughEnergyToPlay());
		Assert.Equal(0f, EnergyManager.RemainingSeconds);
		for (int i = 0; i < EnergyManager.MAX_ENERGY; i++)
			EnergyManager.UseEnergy();
		Assert.False(EnergyManager.HasEnoughEnergyToPlay());
		// At 600 seconds per energy, 3000 seconds is five energies to refill. The range allows for
		// time passing during the test.
		Assert.InRange(EnergyManager.RemainingSeconds, 2999f, 3000f);

		// Going back 25 minutes returns two energies (20 minutes) plus 5 minutes toward the third,
		// which leaves 3 × 600 - 300 = 1500 seconds until full.
		TurnEnergyClockBack(25);
		Assert.True(EnergyManager.HasEnoughEnergyToPlay());
		Assert.Equal(2, PlayerPrefs.GetInt("Energy"));
		Assert.InRange(EnergyManager.RemainingSeconds, 1499f, 1500f);
		EnergyManager.UseEnergy();
		Assert.Equal(1, PlayerPrefs.GetInt("Energy"));

		// Going back 60 more minutes covers every missing energy, so the count stops at MAX_ENERGY
		// and no wait remains.
		TurnEnergyClockBack(60);
		Assert.Equal(0f, EnergyManager.RemainingSeconds);
		Assert.Equal(EnergyManager.MAX_ENERGY, PlayerPrefs.GetInt("Energy"));
	}

	[Fact]
	public void EveryOfferAnswersUnpaidUnlessMarkedPaidAndThenCreditsItsOwnAmountInItsOwnCurrency()
	{
		LaunchReturning();
		Do("tap BtnBuyCoins");
		Action[] buy = { InAppHandler.Purchase_Coins1, InAppHandler.Purchase_Coins2, InAppHandler.Purchase_Coins3,
			InAppHandler.Purchase_Coins4, InAppHandler.Purchase_Coins5, InAppHandler.Purchase_Cash1, InAppHandler.Purchase_Cash2,
			InAppHandler.Purchase_Cash3, InAppHandler.Purchase_Cash4, InAppHandler.Purchase_Cash5 };
		// The first five offers pay coins and the last five pay cash, each in the same order as
		// its product id.
		int[] amounts = { 25, 75, 150, 275, 350, 50000, 150000, 300000, 550000, 750000 };
		for (int i = 0; i < buy.Length; i++)
		{
			string id = "mss" + (i + 1).ToString("0000"); // the product ids on Google Play
			int coins = PreferenceManager.getPlayerCoins(), cash = PreferenceManager.getPlayerCash();
			// While unpaid, the purchase changes neither currency.
			buy[i]();
			Assert.Equal(coins, PreferenceManager.getPlayerCoins());
			Assert.Equal(cash, PreferenceManager.getPlayerCash());
			GoogleIAB.MarkPaidForTest(id);
			buy[i]();
			// Once paid, only the offer's own currency rises, and by exactly its amount.
			Assert.Equal(coins + (i < 5 ? amounts[i] : 0), PreferenceManager.getPlayerCoins());
			Assert.Equal(cash + (i < 5 ? 0 : amounts[i]), PreferenceManager.getPlayerCash());
		}
		Assert.False(Logged("Exception"));
	}
}
