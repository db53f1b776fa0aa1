/*
 * Runs the end-of-stage screen for both outcomes. Each time it is enabled it clears the spawn
 * counters, records untouchable-streak achievements, triggers ads and, at intervals, the rate-us
 * prompt, then fills in the results and pays out rewards in setValues. Constants.isGameOver picks
 * the failed layout (retry button, no coins) or the completed layout (score submission, XP). Retry
 * reloads through the loading scene, while Next raises OnContinuePressed so LevelSwitchHandler can
 * move the player on.
 */
using UnityEngine;

public class LevelCompleteFailScript : MonoBehaviour
{

    public RateUsScript rateUs;
    public HudScript hud;
    public PlayerScript player;
    public AudioSource failSound, completeSound;

    EnemySpawnManager spawnManager;

    private bool IslevelFail = true;

    /// <summary>
    /// Static, so LevelSwitchHandler subscribes without a reference to this screen.
    /// </summary>
    public static event System.Action OnContinuePressed;


    public  TextMesh Title;
    public  TextMesh CashText;
    public  TextMesh CoinsText;
    public  TextMesh PlayerHealthText;
    public  TextMesh EnemyScoreText;
    public  TextMesh TankScoreText;
    public  TextMesh HelicopterScoreText;
    public  TextMesh rocketText;
    public tk2dTextMesh WinText;
    public tk2dTextMesh FailText;

    public GameObject btnRetry;
    public GameObject btnContinue;
    public GameObject winStarts;

    private int Cash = 200;
    private int Coins = 3;
    private int PlayerHealth = 100;
    private int EnemyScore = 20;
    private int TankScore = 3;
    private int HelicopterScore = 2;
    public GameObject cameraObj;
    void Start()
    {



    }
    void OnEnable()
    {
        Constants.totalEnemies = 0;
        Constants.totalSpawn = 0;
        // The streak grows only for stages finished without a hit. Achievements unlock only when
        // the count lands exactly on 1, 5, 10 or 50; a count of 7, for example, unlocks nothing.
        if (!Constants.isGotHit)
        {
            PreferenceManager.upgradeUntouchable(1);
            int totalLevelsUnTouched = PreferenceManager.getUntouchable();
            switch (totalLevelsUnTouched)
            {
                case 1:
                    PlayServicesManager.UnlockAchievement("ACHIEVEMENT_ID_UNTOUCHABLE_1");
                    break;
                case 5:
                    PlayServicesManager.UnlockAchievement("ACHIEVEMENT_ID_UNTOUCHABLE_5");
                    break;
                case 10:
                    PlayServicesManager.UnlockAchievement("ACHIEVEMENT_ID_UNTOUCHABLE_10");
                    break;
                case 50:
                    PlayServicesManager.UnlockAchievement("ACHIEVEMENT_ID_UNTOUCHABLE_50");
                    break;
            }
        }
        AdManager.ShowPHContent("level_complete");
        AdManager.ShowAdmobInterstitial();
        AdManager.ShowAdmobBanner();
        Constants.Current_Scene = Constants.Android_Scene.LEVELFAILCOMPLETE;
        setValues();
        // The counter advances once per end screen while the player has not rated. With a
        // SHOW_RATEUS_VALUE of 3, for example, the prompt appears on the 3rd, 6th and 9th screens.
        if(!PreferenceManager.HasRatedUs){
            Constants.RATEUS_COUNTER++;
            if(Constants.RATEUS_COUNTER % Constants.SHOW_RATEUS_VALUE == 0){
                rateUs.gameObject.SetActive(true);
            }
        }

        // Snaps the camera up, then eases it back down over one second. Estimated time keeps the
        // tween moving even while Time.timeScale is zero.
        Vector3 point = cameraObj.transform.localPosition;
        point.y = 528.2862f;
        cameraObj.transform.localPosition = point;
        LeanTween.moveLocalY(cameraObj, -0.07019806f, 1f).setUseEstimatedTime(true).setEase(LeanTweenType.easeOutExpo);
    }

    void ShowMopub(){ 
        Debug.Log("****************Mopub");
        Debug.Break();
        AdManager.ShowAdmobInterstitial();
    }

    void setValues()
    {
        float playerHealth = player.getHealth();
        // The lookup runs on every call and needs exactly one active object tagged SpawnManager.
        spawnManager = GameObject.FindGameObjectWithTag("SpawnManager").GetComponent<EnemySpawnManager>();
        // Kill bonus plus stage-completion cash, with the completion part dropped on failure. For
        // example, a kill bonus of 120 and completion cash of 500 give 620 on success and 120 on
        // failure.
        int cashAmount = Constants.killBonus + (Constants.isGameOver ? 0 : spawnManager.getLevelManager().calculateStageCompletionCash());
        // The bonus is computed from the raw health, before the clamp below.
        int coinAmount  = spawnManager.getLevelManager().calculateStagebonus(playerHealth);
        CashText.text = cashAmount.ToString();
        CoinsText.text  = coinAmount.ToString();
        
        // The clamp only affects the displayed percentage.
        if (playerHealth < 0)
        {
            playerHealth = 0;
        }
        PlayerHealthText.text = playerHealth.ToString() + "%";
        if (Constants.isGameOver)
        {
            GA.API.Design.NewEvent("Level"+PreferenceManager.getLevelNumber().ToString() +":Failure");
            Methods.playSound(failSound);
            // On failure the computed bonus is discarded, and the label set above is overwritten
            // with 0.
            coinAmount = 0;
            Title.text = "FAILED";
            winStarts.SetActive(false);
            WinText.gameObject.SetActive(false);
            btnRetry.SetActive(true);
            btnContinue.SetActive(false);
            FailText.gameObject.SetActive(true);
            CoinsText.text  = coinAmount.ToString();
        }
        else
        {
            // LevelSwitchHandler.OnLevelComplete raises the stored level number when a stage is
            // won, so subtracting one names the level just played; a stored 6 sends
            // "Level5:Success".
            GA.API.Design.NewEvent("Level"+(PreferenceManager.getLevelNumber()-1).ToString() +":Success");
            Methods.playSound(completeSound);
            PlayServicesManager.SubmitScore(PreferenceManager.getLevelNumber());
            Title.text = "COMPLETED";
            winStarts.SetActive(true);
            // XP is the sum of the four kill counts, and headshots are passed separately; for
            // example, 2 tanks, 10 soldiers, 1 rocket and 1 copter give 14.
            int xp = Constants.kill_count_tank + Constants.kill_count_soldier + Constants.kill_count_rocket + Constants.kill_count_copter;
			STATCONSTANTS.calculateAndSaveXp(xp,Constants.kill_count_headshot);
        }
        // The rewards are added on every enable, so each showing of this screen pays out once.
        PreferenceManager.incrementPlayerCoins(coinAmount);
        PreferenceManager.incrementPlayerCash(cashAmount);
        EnemyScoreText.text = Constants.kill_count_soldier.ToString();
        TankScoreText.text = Constants.kill_count_tank.ToString();
        HelicopterScoreText.text = Constants.kill_count_copter.ToString();
        rocketText.text = Constants.kill_count_rocket.ToString();
    }

    public void OnRetry()
    {
        // The hit flag and shared counters are cleared before the loading scene, so the retried
        // stage starts fresh.
        Constants.isGotHit = false;
        Constants.reset();
        Methods.resumeGame();
        Constants.Current_Scene = Constants.Android_Scene.LOADING;
        Application.LoadLevel ("LoadingScene");
    }

    public void OnNext()
    {
        Constants.isGotHit = false;
        // Without a subscriber, such as an enabled LevelSwitchHandler, pressing Next does nothing
        // and the scene state stays LEVELFAILCOMPLETE.
        if (OnContinuePressed != null)
        {
            Constants.Current_Scene = Constants.Android_Scene.GAMEPLAY;
            OnContinuePressed();
        }
    }
}
