/*
 * Derives one level's enemy mix, health values, squad layout and boss flag from the saved level
 * number, then hands out spawn ids one at a time. The constructor runs
 * calculateEnemyAttackStrategy, which sets the remaining count for each type and calls
 * calculateEnemyHealth. Type ids are 1 soldier, 2 tank, 3 helicopter and 4 commando, as
 * EnemySpawnManager uses them. Each generateEnemySpawnId call consumes one unit or squad from
 * those counts, so the counts are mutable state shared by the getters and the id generator. The
 * cash and bonus helpers read the health values and the boss flag.
 */
using UnityEngine;

public class LevelManager
{
    //detail
    public  int mCurrentLevel = 1;

    //constants
    private const int ENEMY_T1 = 1;
    private const int ENEMY_T2 = 2;
    private const int ENEMY_T3 = 3;
    private const int ENEMY_T4 = 4;
    private const int ENEMY_BOSS = 5;

    //varying
    private float mTotalEnemyUnits;
    private float mEnemyUnitsT1;
    private float mEnemyUnitsT2;
    private float mEnemyUnitsT3;
    private float mEnemyUnitsT4;

    private float mEnemyRangeT1;
    private float mEnemyRangeT2;
    private float mEnemyRangeT3;
    private float mEnemyRangeT4;
    private float mEnemySquadRange;

    private float mHealthT1;
    private float mHealthT2;
    private float mHealthT3;
    private float mHealthT4;
    private float mHealthBoss;

    private int mTotalSquads;
    private int mSquadSize;
    private int mSquadsT1;
    private int mSquadsT2;
    private int mSquadsT3;
    private int mSquadsT4;
    private int[] mSquadArray;

    private int mCurrentLevelTotalEnemies;
    private bool mBossStatus;

    //constructor
    public LevelManager()
    {
        mCurrentLevel = PreferenceManager.getLevelNumber();
        calculateEnemyAttackStrategy();
        // Counts each squad as squadSize units, then halves with integer division; level 12 has 40
        // units including 4 squads of 5, giving (40-4+20)/2 = 28.
        mCurrentLevelTotalEnemies = (int)(mTotalEnemyUnits-mTotalSquads+(mTotalSquads*mSquadSize))/2;
        // Every tenth level is a boss level.
        if (mCurrentLevel % 10 == 0)
            mBossStatus = true;
        else
            mBossStatus = false;
    }

    /// <summary>
    /// These return the counts still remaining, so they shrink once spawning starts.
    /// </summary>
    public float getEnemySoldierCount()
    {
        return mEnemyUnitsT1;
    }
    
    public float getEnemyCommandoCount()
    {
        return mEnemyUnitsT4;
    }

    public float getEnemyTankCount()
    {
        return mEnemyUnitsT2;
    }
    public float getEnemyCopterCount()
    {
        return mEnemyUnitsT3;
    }

    private void calculateEnemyAttackStrategy()
    {
       // Squad sizes and tank rules use the level modulo 100; helicopter and commando unlocks use
       // the raw level.
       int lAdjustedLevel = mCurrentLevel % 100;

        // Soldiers cycle from 26 to 30 over each five levels; level 12 gives 1+1+25 = 27.
        mEnemyUnitsT1 = ((mCurrentLevel - 1) % 5) + 1+25;
        // Integer division adds one soldier per squad every 20 levels, so level 20 gives 6.
        mSquadsT1 = (int)(5+Mathf.Floor(lAdjustedLevel/20));

        // Tanks appear above adjusted level 5, with 5 to 9 per level; below that the count stays
        // at its default of 0.
        if (lAdjustedLevel > 5)
        {
					Debug.Log(lAdjustedLevel);
            mEnemyUnitsT2 = ((mCurrentLevel - 1) % 5) + 5;
        }
        else if (lAdjustedLevel > 10)
        {
            mEnemyUnitsT2 = 2;
        }

        if (mCurrentLevel > 10)
        {
            mEnemyUnitsT3 = ((mCurrentLevel - 1) % 5) + 2;
        }

        // Above level 15, commandos add both units and squad slots; level 20 gives 5 commandos and
        // 3 commando slots per squad.
        if (mCurrentLevel > 15)
        {
            mEnemyUnitsT4 = ((mCurrentLevel - 1) % 5) + 1;
            mSquadsT4 = (int)(2+Mathf.Floor(lAdjustedLevel/20));
        }
        
        // mSquadsT2 and mSquadsT3 stay 0, so each squad holds soldiers followed by commandos;
        // level 20 gives [1,1,1,1,1,1,4,4,4].
        mSquadSize = (mSquadsT1+ mSquadsT2 + mSquadsT3 + mSquadsT4);
        mSquadArray = new int[mSquadSize];

        for (int lTypeCounter = 0; lTypeCounter < mSquadsT1; lTypeCounter++)
        {
            mSquadArray[lTypeCounter] = 1;
        }
        for (int lTypeCounter = mSquadsT1; lTypeCounter < (mSquadsT1 + mSquadsT2); lTypeCounter++)
        {
            mSquadArray[lTypeCounter] = 2;
        }
        for (int lTypeCounter = (mSquadsT1 + mSquadsT2); lTypeCounter < (mSquadsT1 + mSquadsT2 + mSquadsT3); lTypeCounter++)
        {
            mSquadArray[lTypeCounter] = 3;
        }
        for (int lTypeCounter = (mSquadsT1 + mSquadsT2 + mSquadsT3); 
            lTypeCounter < (mSquadsT1 + mSquadsT2 + mSquadsT3 + mSquadsT4); 
            lTypeCounter++)
        {
            mSquadArray[lTypeCounter] = 4;
        }

        //Number of squads
        if (mCurrentLevel > 1)
        {
			mTotalSquads = 2 + (lAdjustedLevel % 20) / 5;
        }
        else
        {
            mTotalSquads = 1 + (lAdjustedLevel % 20) / 5;
        }
        // Each squad counts as a single unit in this total.
        mTotalEnemyUnits = mEnemyUnitsT1 + mEnemyUnitsT2 + mEnemyUnitsT3 + mEnemyUnitsT4 + mTotalSquads;

        calculateEnemyHealth();
    }

    /// <summary>
    /// Health compounds 1% per level past each type's unlock level (0, 5, 10, 15); loops with a
    /// negative bound run zero times and leave the base value. Boss health rises by 100 every ten
    /// levels, so level 20 gives 600.
    /// </summary>
    private void calculateEnemyHealth()
    {
        mHealthT1 = 10;
        for (int i = 0; i < mCurrentLevel; i++)
            mHealthT1 = mHealthT1 * 1.01f;

        mHealthT2 = 100;
        for (int i = 0; i < mCurrentLevel - 5; i++)
            mHealthT2 = mHealthT2 * 1.01f;


        mHealthT3 = 80;
        for (int i = 0; i < mCurrentLevel - 10; i++)
            mHealthT3 = mHealthT3 * 1.01f;

        mHealthT4 = 200;
        for (int i = 0; i < mCurrentLevel - 15; i++)
            mHealthT4 = mHealthT4 * 1.01f;

        mHealthBoss =  400 + (int)(mCurrentLevel / 10) * 100;
    }

    /// <summary>
    /// Recomputes the remaining total, picks an id, decrements the matching count, and returns 0
    /// once nothing is left.
    /// </summary>
    public int generateEnemySpawnId()
    {
        int lId = 0;
        mTotalEnemyUnits = mEnemyUnitsT1 + mEnemyUnitsT2 + mEnemyUnitsT3 + mEnemyUnitsT4 + mTotalSquads;
       
        if (mTotalEnemyUnits > 0)
        {
            if(mCurrentLevel > 1)
            {
                // Past level 1 the pick is weighted by what remains. At the start of level 12 the
                // cumulative bounds are 675, 825, 900, 900 and 1000, so a draw of 880 gives a
                // helicopter. A type with no units left has an empty range, and a draw at or above
                // the squad bound leaves the id at 0.
                int lRandom = Methods.getRandomNumber(1000);
                mEnemyRangeT1 = (mEnemyUnitsT1 / mTotalEnemyUnits) * 1000f;
                mEnemyRangeT2 = mEnemyRangeT1 + ((mEnemyUnitsT2 / mTotalEnemyUnits) * 1000f);
                mEnemyRangeT3 = mEnemyRangeT2 + ((mEnemyUnitsT3 / mTotalEnemyUnits) * 1000f);
                mEnemyRangeT4 = mEnemyRangeT3 + ((mEnemyUnitsT4 / mTotalEnemyUnits) * 1000f);
                mEnemySquadRange = mEnemyRangeT4 + ((mTotalSquads / mTotalEnemyUnits) * 1000f);

                Debug.Log(lRandom);

                Debug.Log("T1 " + mEnemyRangeT1 + " T2 " + mEnemyRangeT2 + " T3 " + mEnemyRangeT3 + " T4 " + mEnemyRangeT4);
                if (lRandom < mEnemyRangeT1)
                {
                    lId = ENEMY_T1;
                    mEnemyUnitsT1--;
                }
                else if ((lRandom >= mEnemyRangeT1) && (lRandom < mEnemyRangeT2))
                {
                    lId = ENEMY_T2;
                    mEnemyUnitsT2--;
                }
                else if ((lRandom >= mEnemyRangeT2) && (lRandom < mEnemyRangeT3))
                {
                    lId = ENEMY_T3;
                    mEnemyUnitsT3--;
                }
                else if ((lRandom >= mEnemyRangeT3) && (lRandom < mEnemyRangeT4))
                {
                    lId = ENEMY_T4;
                    mEnemyUnitsT4--;
                }
                else if ((lRandom >= mEnemyRangeT4) && (lRandom < mEnemySquadRange))
                {
                    lId = -1;
                    mTotalSquads--;
                }
            }
            else
            {
                // Level 1 uses a fixed order: soldiers until 5 remain, then squads, then any other
                // types, then the last soldiers.
                if (mEnemyUnitsT1 > 5)
                {
                    lId = ENEMY_T1;
                    mEnemyUnitsT1--;
                }
                else if (mTotalSquads > 0)
                {
                    lId = -1;
                    mTotalSquads--;
                }
                else if (mEnemyUnitsT2 > 0)
                {
                    lId = ENEMY_T2;
                    mEnemyUnitsT2--;
                }
                else if (mEnemyUnitsT3 > 0)
                {
                    lId = ENEMY_T3;
                    mEnemyUnitsT3--;
                }
                else if (mEnemyUnitsT4 > 0)
                {
                    lId = ENEMY_T4;
                    mEnemyUnitsT4--;
                }
                else
                {
                    lId = ENEMY_T1;
                    mEnemyUnitsT1--;
                }
            }
        }
        else
        {
            lId = 0;
        }
        return lId;
    }

    /// <summary>
    /// Unknown ids, including the -1 squad id, give 0.
    /// </summary>
    public float getEnemyHealth(int pEnemyType)
    {
        float lHealth = 0;
        switch (pEnemyType)
        {
            case ENEMY_T1:
                lHealth = mHealthT1;
                break;
            case ENEMY_T2:
                lHealth = mHealthT2;
                break;
            case ENEMY_T3:
                lHealth = mHealthT3;
                break;
            case ENEMY_T4:
                lHealth = mHealthT4;
                break;
            case ENEMY_BOSS:
                lHealth = mHealthBoss;
                break;
            default:
                lHealth = 0;
                break;
        }
        return lHealth;
    }

    /// <summary>
    /// Ranges from 1 to 4: a base of 1, plus 1 at 70 percent health or more, plus 2 on boss levels.
    /// </summary>
    public int calculateStagebonus(float healthPercent)
    {
        int lCalculatedStageBonus = 1;
        if (healthPercent >= 70)
            lCalculatedStageBonus++;
        if (getBossStatus())
            lCalculatedStageBonus = lCalculatedStageBonus + 2;

        return (lCalculatedStageBonus);
    }

    public int calculateStageCompletionCash()
    {
        // A multiplier of about 0.5 to 0.7 scales the health-weighted kill total. For example, 10
        // soldiers at 10.1 and 2 tanks at 100 give 301, and 301 times 0.6 truncates to 180.
        float lRandom = Methods.getRandomNumber(500, 700) / 1000f;
        float lCashkillPercentage = (Constants.kill_count_copter * getEnemyHealth(ENEMY_T3)) + (Constants.kill_count_tank * getEnemyHealth(ENEMY_T2)) + (Constants.kill_count_soldier * getEnemyHealth(ENEMY_T1));
        int lCalculatedStageCash = (int)(lRandom * lCashkillPercentage);
        if (getBossStatus())
            lCalculatedStageCash += (int)(getEnemyHealth(ENEMY_BOSS));
        return (lCalculatedStageCash);
    }

    /// <summary>
    /// Returns the array itself; every squad in a level spawns this same layout.
    /// </summary>
    public int[] getEnemySquad()
    {
        return mSquadArray;
    }

    /// <summary>
    /// Only saves the higher number; counts, health and boss flag stay those of the level the
    /// constructor read.
    /// </summary>
    public void loadNextLevel()
    {
        mCurrentLevel++;
        PreferenceManager.setLevelNumber(mCurrentLevel);
    }

    //Getters and Setters
    public int getCurrentLevel()
    {
        return mCurrentLevel;
    }
    public void setCurrentLevel(int mCurrentLevel)
    {
        this.mCurrentLevel = mCurrentLevel;
    }
    public int getCurrentLevelTotalEnemies()
    {
        return mCurrentLevelTotalEnemies;
    }

    public void setCurrentLevelTotalEnemies(int mCurrentLevelTotalEnemies)
    {
        this.mCurrentLevelTotalEnemies = mCurrentLevelTotalEnemies;
    }

    public bool getBossStatus()
    {
        return mBossStatus;
    }

    public void setBossStatus(bool mBossStatus)
    {
        this.mBossStatus = mBossStatus;
    }
    public float getTotalEnemyUnits()
    {
        return mTotalEnemyUnits;
    }

    /// <summary>
    /// The next generateEnemySpawnId call overwrites this value.
    /// </summary>
    public void setTotalEnemyUnits(float mTotalEnemyUnits)
    {
        this.mTotalEnemyUnits = mTotalEnemyUnits;
    }
}
