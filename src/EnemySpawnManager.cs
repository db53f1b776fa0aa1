/*
 * Drives enemy waves for one level of a Unity scene. On enable it builds a LevelManager, which
 * supplies unit counts, health values and spawn ids. It sizes the object pools from those counts
 * and gathers spawn points from three parent objects. It then starts one of two coroutines: a
 * tutorial wave of ten soldiers when the tutorial flag is unset, otherwise the level wave. Each
 * coroutine calls spawnEnemy every two to four seconds while the shared LMC.g_enemyUnitsRemaining
 * counter is positive, then raises OnLevelCompleted after a final delay. Every spawned enemy is
 * tracked in enemyList, which getEnemyList exposes and which the recycle helpers read.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using System;

public class EnemySpawnManager : MonoBehaviour
{
    /// <summary>
    /// Used twice: as the percentage threshold that splits soldiers between the two soldier
    /// prefabs, and as the distance from the origin to each edge in the two position helpers.
    /// </summary>
    private const float COMMON_SPAWN_POINT = 50f;
    /// <summary>
    /// Sets the tutorial enemy count and also the exclusive upper bound of the integer Random.Range
    /// draws in the position helpers, so changing it also shifts their 50/50 splits.
    /// </summary>
    private const int TUTORIAL_ENEMIES = 10;

    //external items
    public GameObject SpawnPointParent;
    public GameObject TankSpawnPointParent;
    public GameObject CopterSpawnPointParent;
    public float levelCompleteOrBossShowDelay;
    public EnemySoldierScript simpleSoldierPrefab;
    public EnemySoldierScript simpleSoldierPrefab2;
    public EnemyCommandoScript commandoPrefab;
    public EnemyTankScript tankPrefab;
    public EnemyCopterScript helicopterPrefab;
    public GameObject LevelCompleteFailPrefab;

    //result items
    private float mBulletsTimerFistStart;
    private int mTanksDestroyed=0;
    private int mCoptersDestroyed=0;
    private int mSoldiersDestroyed=0;
    private int mTotalKillBonus =0;
    private int mEnemyCountTutorial = 0;

    private float mPlayerHealth;
    //text items
    private float mStartSpawnDelay=3f;
    /// <summary>
    /// The starting 0.7 seconds of spawnTimer only matters if the first loop pass comes while
    /// paused, because every spawn overwrites it.
    /// </summary>
    private float mGrenadeNextActiveTime=0.05f, spawnTimer=0.7f;

    //container items
    private LevelManager levelManagerScript;

    List<GameObject> spawnPointList;
    List<GameObject> tankSpawnPointList;
    List<GameObject> copterSpawnPointList;
    List<EnemyScript> enemyList;
    private int tutorialEnemyCounter;
    /// <summary>
    /// Static, so handlers are shared by every instance; raised after the wave ends and
    /// levelCompleteOrBossShowDelay has elapsed.
    /// </summary>
    public static event Action OnLevelCompleted;

    // Use this for initialization
    void OnEnable()
    {
        Physics.gravity = new Vector3(0f, -9.8f, 0f);
        levelManagerScript = new LevelManager();
        enemyList = new List<EnemyScript>();
        // Each pool starts at half the level's count for that type, truncated; for example, 27
        // soldiers give a pool of 13.
        ObjectPool.CreatePool<EnemySoldierScript>(simpleSoldierPrefab, (int)(levelManagerScript.getEnemySoldierCount() / 2f));
        ObjectPool.CreatePool<EnemyCommandoScript>(commandoPrefab, (int)(levelManagerScript.getEnemyCommandoCount() / 2f));
        ObjectPool.CreatePool<EnemyTankScript>(tankPrefab, (int)(levelManagerScript.getEnemyTankCount() / 2f));
        ObjectPool.CreatePool<EnemyCopterScript>(helicopterPrefab, (int)(levelManagerScript.getEnemyCopterCount() / 2f));
        // Must run before either coroutine starts, since every spawn indexes these lists.
        saveSpawnPoints();

        if(!PreferenceManager.getGameTutorialShowin())
        {
            LMC.g_enemyUnitsRemaining = TUTORIAL_ENEMIES;
            onTutorialSpawning();
        }
        else
        {
            LMC.g_enemyUnitsRemaining = levelManagerScript.getCurrentLevelTotalEnemies();
            StartCoroutine("spawnRoutine");
        }
    }

    public void onTutorialSpawning()
    {
        StartCoroutine("tutorialSpawnRoutine");
    }

    /// <summary>
    /// Spawns one soldier on each unpaused pass for the first TUTORIAL_ENEMIES passes. After that
    /// the counter keeps rising but nothing spawns, and the loop waits the last spawnTimer until
    /// the shared counter drops to zero or below. Paused passes neither spawn nor advance the
    /// counter.
    /// </summary>
    IEnumerator tutorialSpawnRoutine()
    {
        yield return new WaitForSeconds(mStartSpawnDelay);
        // This class only sets or raises LMC.g_enemyUnitsRemaining, so the loop ends only when
        // other code lowers that counter.
        while(LMC.g_enemyUnitsRemaining > 0)
        {
            if (!Methods.isPaused ())
            {
                if (tutorialEnemyCounter < TUTORIAL_ENEMIES)
                {
                    spawnEnemy(1);

                    // For example, a draw of 250 gives a 2.5-second wait before the next pass.
                    spawnTimer = Methods.getRandomNumber(200, 400) / 100f;
                }
                tutorialEnemyCounter++;
            }
            yield return new WaitForSeconds(spawnTimer);
        }

        yield return new WaitForSeconds(levelCompleteOrBossShowDelay);
        if (OnLevelCompleted != null)
            OnLevelCompleted();
    }


    /// <summary>
    /// Same loop as the tutorial, but each unpaused pass asks LevelManager for an id; id 0 spawns
    /// nothing, and -1 spawns a whole squad at once.
    /// </summary>
    IEnumerator spawnRoutine()
    {
        yield return new WaitForSeconds(mStartSpawnDelay);
        while(LMC.g_enemyUnitsRemaining > 0)
        {
            if (!Methods.isPaused ())
            {
                spawnEnemy(levelManagerScript.generateEnemySpawnId());
                spawnTimer = Methods.getRandomNumber(200, 400) / 100f;
            }
            yield return new WaitForSeconds(spawnTimer);
        }

        yield return new WaitForSeconds(levelCompleteOrBossShowDelay);
        if (OnLevelCompleted != null)
            OnLevelCompleted();
    }

    /// <summary>
    /// Spawns one enemy at a random point from the list that matches its type and adds it to
    /// enemyList: 1 is a soldier, 2 a tank, 3 a helicopter, 4 a commando, and -1 the squad array;
    /// any other id does nothing.
    /// </summary>
    private void spawnEnemy(int pEnemyType)
    {
        Debug.Log(Constants.totalSpawn);
        Constants.totalEnemies = levelManagerScript.getCurrentLevelTotalEnemies();

        // Spawning stops once Constants.totalSpawn exceeds the level total; this method reads
        // totalSpawn but does not change it.
        if(Constants.totalSpawn> levelManagerScript.getCurrentLevelTotalEnemies())
        	return;
      
        switch (pEnemyType)
        {
            case 1:
            	EnemySoldierScript enemySoldier;
                // A Range(0f,100f) draw above 50 picks the second prefab, so soldiers split
                // roughly evenly between the two.
                if (UnityEngine.Random.Range(0f, 100f) > COMMON_SPAWN_POINT)
              	{
                    enemySoldier = simpleSoldierPrefab2.Spawn(getFixedSpawnPoint());
                }
                else
                {
                    
                    enemySoldier = simpleSoldierPrefab.Spawn(getFixedSpawnPoint());
                }
                
                enemySoldier.playStepSound();
                // Health comes from LevelManager by type id; the second argument differs per type
                // (3 for soldiers, 7 for commandos and helicopters, 5 for tanks).
                enemySoldier.onSpawn(levelManagerScript.getEnemyHealth(1),3f);
                enemySoldier.onSpawn();
                enemyList.Add(enemySoldier);
                break;
            case 4:
                EnemyCommandoScript enemyCommando = commandoPrefab.Spawn(getFixedSpawnPoint());
                enemyCommando.onSpawn(levelManagerScript.getEnemyHealth(4),7f);
                enemyCommando.OnCommandoSpawn();
                enemyList.Add(enemyCommando);
                break;

            case 2:
                EnemyTankScript enemyTank = tankPrefab.Spawn(getFixedTankSpawnPoint());
                enemyTank.onTankSpawn(levelManagerScript.getEnemyHealth(2),5f);

                enemyList.Add(enemyTank);
                break;

            case 3:
                EnemyCopterScript enemyCopter = helicopterPrefab.Spawn(getFixedCopterSpawnPoint());
                enemyCopter.onCopterSpawn(levelManagerScript.getEnemyHealth(3),7f);
                enemyList.Add(enemyCopter);
                break;

            // The squad array holds only ids 1 to 4, so this recursion goes one level deep; the
            // cap is checked again before each member, so a squad can be cut short.
            case -1:
                int[] lSquad = levelManagerScript.getEnemySquad();
                for(int i=0;i<lSquad.Length;i++)
                {
                    
                    if(Constants.totalSpawn> levelManagerScript.getCurrentLevelTotalEnemies())
        				return;

                  
                    spawnEnemy(lSquad[i]);
                }
                break;

            default:
                break;
        }
        
    }

    /// <summary>
    /// Adds five to the shared counter and spawns five soldiers at once, bypassing the coroutine
    /// timing but still under the totalSpawn cap.
    /// </summary>
    public void tutorialSpawn()
    {

        LMC.g_enemyUnitsRemaining = LMC.g_enemyUnitsRemaining+5;
        for (int i = 0; i < 5; i++)
            spawnEnemy(1);
    }

    /// <summary>
    /// The int Range upper bound is exclusive, so every index is valid, but each parent needs at
    /// least one child.
    /// </summary>
    Vector3 getFixedSpawnPoint()
    {
        return (spawnPointList[UnityEngine.Random.Range(0,spawnPointList.Count)].transform.position); 
    }

    Vector3 getFixedTankSpawnPoint()
    {
        return (tankSpawnPointList[UnityEngine.Random.Range(0,tankSpawnPointList.Count)].transform.position);
    }
    Vector3 getFixedCopterSpawnPoint()
    {
        return (copterSpawnPointList[UnityEngine.Random.Range(0,copterSpawnPointList.Count)].transform.position);
    }
    /// <summary>
    /// Returns a point on the edge of a 100 by 100 square centred on the origin, at height -1.2.
    /// Half the time z is fixed at plus or minus 50 with x random; otherwise x is fixed and z is
    /// random. The -404 start value is always replaced.
    /// </summary>
    Vector3 getSpawnPosition()
    {
        float lRandom = UnityEngine.Random.Range(0,TUTORIAL_ENEMIES);
        float lOneOrMinusOne = -404;
        Vector3 lPosition = Vector3.zero;
        if (lRandom < 5)
        {
            lOneOrMinusOne = (UnityEngine.Random.Range(0,TUTORIAL_ENEMIES) > 4 ? -1 : 1);
            lPosition = new Vector3(UnityEngine.Random.Range(-50f, COMMON_SPAWN_POINT), -1.2f, COMMON_SPAWN_POINT * lOneOrMinusOne);
        }
        else
        {
            lOneOrMinusOne = (UnityEngine.Random.Range(0,TUTORIAL_ENEMIES) > 4 ? -1 : 1);
            lPosition = new Vector3(COMMON_SPAWN_POINT * lOneOrMinusOne, -1.2f, UnityEngine.Random.Range(-50f, COMMON_SPAWN_POINT));
        }
        return lPosition;
    }

    /// <summary>
    /// Same edge placement as getSpawnPosition, but at height 10.
    /// </summary>
    Vector3 getCopterSpawnPosition()
    {
        float lRandom = UnityEngine.Random.Range(0,TUTORIAL_ENEMIES);
        float lOneOrMinusOne = -404;
        Vector3 lPosition = Vector3.zero;
        if (lRandom < 5)
        {
            lOneOrMinusOne = (UnityEngine.Random.Range(0,TUTORIAL_ENEMIES) > 4 ? -1 : 1);
            lPosition = new Vector3(UnityEngine.Random.Range(-50f, COMMON_SPAWN_POINT), 10f, COMMON_SPAWN_POINT * lOneOrMinusOne);
        }
        else
        {
            lOneOrMinusOne = (UnityEngine.Random.Range(0,TUTORIAL_ENEMIES) > 4 ? -1 : 1);
            lPosition = new Vector3(COMMON_SPAWN_POINT * lOneOrMinusOne, 10f, UnityEngine.Random.Range(-50f, COMMON_SPAWN_POINT));
        }
        return lPosition;
    }


    /// <summary>
    /// Adds the three kill counters to 1.5 times the player's health, truncated (health 80 adds
    /// 120), plus the boss health on boss levels.
    /// </summary>
    int calculateStageCompletionCash()
    {
        int total = mCoptersDestroyed + mTanksDestroyed + mSoldiersDestroyed + (int)(mPlayerHealth * 1.5f);
        if (levelManagerScript.getBossStatus())
            total += (int)levelManagerScript.getEnemyHealth(5);
        return total;
    }

    /// <summary>
    /// Only direct children of each parent are collected, in hierarchy order.
    /// </summary>
    void saveSpawnPoints()
    {
        spawnPointList = new List<GameObject>();
        foreach (Transform child in SpawnPointParent.transform)
        {
            spawnPointList.Add(child.gameObject);
        }
        tankSpawnPointList = new List<GameObject>();
        foreach (Transform child in TankSpawnPointParent.transform)
        {
            tankSpawnPointList.Add(child.gameObject);
        }
        copterSpawnPointList = new List<GameObject>();
        foreach (Transform child in CopterSpawnPointParent.transform)
        {
            copterSpawnPointList.Add(child.gameObject);
        }
    }

    /// <summary>
    /// Drops tracked enemies without recycling them, so active ones stay in the scene unless
    /// recycleAllEnemies ran first.
    /// </summary>
    public void refreshList()
    {
        enemyList.Clear();
    }

    /// <summary>
    /// Returns the live list rather than a copy, so callers see and can change what this class
    /// tracks.
    /// </summary>
    public List<EnemyScript> getEnemyList()
    {
        return enemyList;
    }

    /// <summary>
    /// Recycles only enemies that are still active and leaves every entry in the list; refreshList
    /// is what empties it.
    /// </summary>
    public void recycleAllEnemies()
    {
        for(int i=0;i<enemyList.Count;i++)
        {
            if(enemyList[i].gameObject.activeSelf)
                enemyList[i].Recycle();
        }
    }

    /// <summary>
    /// Stopping by name works because both coroutines were started with their string names.
    /// </summary>
    public void killSpawning()
    {
        StopCoroutine("spawnRoutine");
        StopCoroutine("tutorialSpawnRoutine");
    }

    public LevelManager getLevelManager()
    {
        return levelManagerScript;
    }
}
