/*
 * Plays the opening of the app from launch. A new player lands in gameplay on the tutorial panel
 * near the first start position, while a returning player with both tutorials saved opens on the
 * store. The game tutorial is then stepped through to the end of the round, and the test checks
 * when its shown flag gets saved.
 */
using UnityEngine;
using Xunit;

public class FirstRoundTests : GameTest
{
	[Fact]
	public void LoadingSceneLeadsToGameplayWhereANewPlayerMeetsTheTutorialAndAReturningOneTheStore()
	{
		Launch();
		Assert.Equal(Constants.SceneName.Gameplay, Application.loadedLevelName);
		Assert.True(Shown("TutorialPanel"));
		Assert.False(Shown("Store"));
		Assert.True(Vector3.Distance(Find("Player").transform.position, Find("StartPosition1").transform.position) <= 3);

		Engine.Reset();
		LaunchReturning();
		Assert.True(Shown("Store"));
		Assert.False(Shown("TutorialPanel"));
	}

	[Fact]
	public void GameTutorialStartsTheRoundSendsFiveMoreSoldiersAndIsSavedShownAtTheEnd()
	{
		Launch();
		Assert.True(Get<PlayerScript>("Player").controlScript.isMovementDisabled);
		Do("tap BtnTutorialContinue", "wait 2.5");
		Assert.False(Get<PlayerScript>("Player").controlScript.isMovementDisabled);
		Assert.True(Shown("SpawnManager1"));
		Assert.True(Shown("AirstrikeHint"));
		Do("tap BtnAirstrike");
		Assert.True(Shown("RefillHint"));
		Do("tap BtnPowerRefill");
		Assert.False(Shown("RefillHint"));
		// The count of 15 includes the five more soldiers the refill sends. The refill costs one
		// of the 10 starting coins, which leaves 9.
		Assert.Equal(15, LMC.g_enemyUnitsRemaining);
		Assert.Equal("Remaining:15", Text("txtEnemyCount"));
		Assert.Equal(9, PreferenceManager.getPlayerCoins());
		// A second refill sends nobody more, so the round can end.
		Do("wait 3.5", "tap BtnAirstrike", "tap BtnPowerRefill");
		Assert.False(Shown("RefillHint"));
		// The tutorial is only saved as shown once the round has ended.
		Assert.False(PreferenceManager.getGameTutorialShowin());

		Do("drag 0 1", "hold 40", "lift", "wait 3");
		Assert.Equal(0, LMC.g_enemyUnitsRemaining);
		Assert.True(PreferenceManager.getGameTutorialShowin());
		Assert.False(Shown("TutorialPanel"));
		Assert.Equal("COMPLETED", Text("Title"));
	}
}
