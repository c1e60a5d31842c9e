/*
 * Singleton that owns the round's coins, score, level and game state and forwards each change to
 * the UI, pig, background, pipe spawner, camera and sound. Coin pickups call UpdateCoin and
 * UpdateScore, and UpdateCoin passes the coin count on to the pig's weight. UpdateLevel and
 * ResetLevel both call UpdateDifficulty_new, which recomputes the pipe ranges that the get methods
 * sample. GameOver and LevelCompleted close a round and request rewards when the player has signed
 * up.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour {
    
    [HideInInspector]
    public int coin;//coins in current round
    [HideInInspector]
    public int totalScore;//total game score
    [HideInInspector]
    public int multipliedRate;
    /// <summary>
    /// Looks the manager up in the scene on first use, so callers that run before Awake still get
    /// it, and keeps it across scene loads.
    /// </summary>
    public static GameManager ins()
    {
        if (pIns == null)
        {
            pIns = FindObjectOfType(typeof(GameManager)) as GameManager;
            DontDestroyOnLoad(pIns.gameObject);
        }
        return pIns;
    }
	// Use this for initialization
	void Awake () {
        Application.targetFrameRate = 60;
        //check for only a single instance of GameManager
        if (pIns == null)
        {
            // The first instance to wake becomes the singleton; a later one destroys its whole
            // GameObject, so only one manager remains.
            pIns = this;
            DontDestroyOnLoad(this);
        }

        //else destroy the duplicate gameManager and only use the original one
        else if (this != pIns)
        {
            Destroy(gameObject);
        }
    }

    public int getCurrentLevel()
    {
        return currentLevel;
    }
	
	/// <summary>
	/// piggyScript must be assigned before UpdateCoin(0), because UpdateCoin passes the coin count
	/// to the pig's GainWeight.
	/// </summary>
	void Start () {
        StartCoroutine(GameUI.ins.ShowSplashScreen());
        GameState = GAMESTATES.GAMESTATE_MENU;
        piggyScript = piggy.GetComponent<Piggy>();
        spawnPipeScript = rollBackground.GetComponent<SpawnPipe>();
        rollBGScript = rollBackground.GetComponent<RollBackground>();
        camEffect = Camera.main.GetComponent<CameraEffect>();
        UpdateCoin(0);
        UpdateGem(0);
        currentLevel = 1;
        WebViewCheck.ins.CheckToken();
        SoundManager.ins.PlayMenuMusic();
    }

    #region Pipe Setting
    public int[] BonusMultiplyValues;
    public int retryLevelCost;

    [Header("Difficulty Control & Pipe Setting")]
    public float difcMultiRate;
    public int changeDifcPerLvl;

    /// <summary>
    /// One-based: UpdateLevel increments it and ResetLevel sets it back to 1.
    /// </summary>
    private int currentLevel;
    private float multiDifc;

    [Space(5)]
    float pipeGapDistance_min;
    float pipeGapDistance_max;
    float pipeGapSize_min;
    float pipeGapSize_max;
    float pipeDistance_min;
    float pipeDistance_max;
    public float pipeMoveSpeed;
    #endregion

    #region UIText
    private Text tx_Coins, tx_Level, tx_Bonus, tx_Score;
    #endregion

    #region For Shop Upgrade Use
    private float defaultPipeMS, defaultCreatPR;
    #endregion

    #region Transform
    //(for singleton)
    private static GameManager pIns = null;
    [Header("Transform")]
    public GameObject rollBackground;
    public GameObject piggy;

    [HideInInspector]
    public Piggy piggyScript;
    private RollBackground rollBGScript;
    private SpawnPipe spawnPipeScript;
    private CameraEffect camEffect;
    #endregion

    #region DifficultyControl
    
    /// <summary>
    /// Draws uniformly between the current min and max; when both hold the same value, that value
    /// is returned.
    /// </summary>
    public  float getPipeGapSize()
    {
		return Random.Range (pipeGapSize_min, pipeGapSize_max);
	}

	public  float getPipeGapDistance()
    {
        return Random.Range(pipeGapDistance_min, pipeGapDistance_max);
    }

    public  float getPipeDistance()
    {
        return Random.Range(pipeDistance_min, pipeDistance_max);
    }
    /**
     * New difficult control
     */ 
    public float timeLimit = 30.0f;
    /// <summary>
    /// Levels cycle through five patterns (difficulty 0 to 4), and each full cycle raises
    /// currentRound by one, which moves every base value further along the arctangent curve.
    /// </summary>
    public  void UpdateDifficulty_new() 
    { 
		
		int difficulty = (currentLevel-1) % 5; //our system goes 0,1,2,3,4, so conventional i-1 for the formula
		// Integer division already drops the fraction, so levels 1 to 5 are round 0 and levels 6
		// to 10 are round 1.
		float currentRound = Mathf.Floor((currentLevel-1) / 5);

		float value = 0.0f; //calculated interpolated value for desired parameter
		
		// Scaling the round by 0.8 slows the climb from 2 toward 10: level 11, round 2, gives
		// about 2.97.
		pipeMoveSpeed = interpolateDifficultyParams(2.0f, 10.0f, currentRound*0.8f);

        #region Time Limit
        // Uses the level rather than the round, so the limit grows every level: level 1 gives 20,
        // level 6 about 30.3.
        timeLimit = interpolateDifficultyParams(20f, 50f, (currentLevel-1));
        #endregion
        
		// Each pair is the round-0 value and the value approached as rounds grow. pipeGapDistance
		// rises from 0.8 toward 3, while pipeGapSize and pipeDistance fall.
		float pipe_max_level= 0.8f, pipe_threshold_level = 3f;
		float gapSize_max_level= 4.5f, gapSize_threshold_level = 1f;
		float gapDist_max_level= 2.5f, gapDist_threshold_level = 0.2f;
        // Pattern 0 fixes all three ranges. Pattern 1 stretches pipeGapDistance up to 1.7 times
        // its base, 2 lets pipeGapSize drop to 0.7 times, 3 lets pipeDistance drop to 0.6 times,
        // and 4 applies all three. Level 7 gives a pipeGapDistance range of about 0.97 to 1.64.
        switch (difficulty)
        {
            case 0:
                value = interpolateDifficultyParams(pipe_max_level, pipe_threshold_level, currentRound);
                pipeGapDistance_min = value;
                pipeGapDistance_max = value;
                value = interpolateDifficultyParams(gapSize_max_level, gapSize_threshold_level, currentRound);
                pipeGapSize_min = value;
                pipeGapSize_max = value;
                value = interpolateDifficultyParams(gapDist_max_level, gapDist_threshold_level, currentRound);
                pipeDistance_min = value;
                pipeDistance_max = value;
                break;
            case 1:
                value = interpolateDifficultyParams(pipe_max_level, pipe_threshold_level, currentRound);
                pipeGapDistance_min = value;
                pipeGapDistance_max = value * 1.7f;
                value = interpolateDifficultyParams(gapSize_max_level, gapSize_threshold_level, currentRound);
                pipeGapSize_min = value;
                pipeGapSize_max = value;
                value = interpolateDifficultyParams(gapDist_max_level, gapDist_threshold_level, currentRound);
                pipeDistance_min = value;
                pipeDistance_max = value;
                break;
            case 2:
                value = interpolateDifficultyParams(pipe_max_level, pipe_threshold_level, currentRound);
                pipeGapDistance_min = value;
                pipeGapDistance_max = value;
                value = interpolateDifficultyParams(gapSize_max_level, gapSize_threshold_level, currentRound);
                pipeGapSize_min = value * 0.7f;
                pipeGapSize_max = value;
                value = interpolateDifficultyParams(gapDist_max_level, gapDist_threshold_level, currentRound);
                pipeDistance_min = value;
                pipeDistance_max = value;
                break;
            case 3:
                value = interpolateDifficultyParams(pipe_max_level, pipe_threshold_level, currentRound);
                pipeGapDistance_min = value;
                pipeGapDistance_max = value;
                value = interpolateDifficultyParams(gapSize_max_level, gapSize_threshold_level, currentRound);
                pipeGapSize_min = value;
                pipeGapSize_max = value;
                value = interpolateDifficultyParams(gapDist_max_level, gapDist_threshold_level, currentRound);
                pipeDistance_min = value * 0.6f;
                pipeDistance_max = value;
                break;
            case 4:
                value = interpolateDifficultyParams(pipe_max_level, pipe_threshold_level, currentRound);
                pipeGapDistance_min = value;
                pipeGapDistance_max = value * 1.7f;
                value = interpolateDifficultyParams(gapSize_max_level, gapSize_threshold_level, currentRound);
                pipeGapSize_min = value * 0.7f;
                pipeGapSize_max = value;
                value = interpolateDifficultyParams(gapDist_max_level, gapDist_threshold_level, currentRound);
                pipeDistance_min = value * 0.6f;
                pipeDistance_max = value;
                break;
        }
	}
	/// <summary>
	/// An input of 0 returns min, and larger inputs approach max without reaching it; an input of 5
	/// lands about 0.344 of the way. When min is larger than max, the value falls instead.
	/// </summary>
	float interpolateDifficultyParams(float min, float max, float difficulty) 
    {
		float arc = 0.12f; //arc constant is required for interpolation
		float modifiedDifficulty = difficulty * arc; //difficulty is a parameter that is big, so needs to be downsampled
		float interpolatedValue = (float)(min + (max-min) * System.Math.Atan(modifiedDifficulty)/ (System.Math.PI/2)); //interpolation
		return interpolatedValue; //return interpolated value
	}
    #endregion

    #region Game announcement / status 
    /// <summary>
    /// The level score is multiplied by the level number and by multipliedRate before it joins
    /// totalScore: 10 points on level 3 at rate 2 adds 60.
    /// </summary>
    public void LevelCompleted()
    {
        currentLevelScore = currentLevelScore * currentLevel * multipliedRate;
        totalScore += currentLevelScore;
        if (GameUI.ins.finishSignUp)
        {
            WebViewCheck.ins.RequestReward(currentLevel.ToString(), multipliedRate.ToString(), coin.ToString());
        }
        GameUI.ins.ShowResultWindow();
        ResultUI.ins.updateEndLevelScreen();
        SoundManager.ins.PlayMoneySettleMusic();
        currentLevelScore = 0;
    }
    #endregion

    #region Coin Value Setup
    [HideInInspector]
    public int currentLevelScore;//score in current round
    #endregion

    [HideInInspector]
    public int gem;
    [HideInInspector]
    public int BitCoin;
    #region Updates UI
    /// <summary>
    /// Adds to the round's coins; passing 0 only refreshes the display and the pig's weight.
    /// </summary>
    public void UpdateCoin(int addCoin)
    {
        coin += addCoin;
        GameUI.ins.UpdateCoinUI(coin);
        UpdatePigState();
    }

    /// <summary>
    /// Without reset, the display shows totalScore plus the level score, so UpdateScore(0) only
    /// refreshes it.
    /// </summary>
    public void UpdateScore(int addScore, bool reset=false)
    {
        if (reset)
        {
            currentLevelScore = 0;
            totalScore = 0;
            GameUI.ins.UpdateScoreUI(0);
        }
        else
        {
            currentLevelScore += addScore;
            GameUI.ins.UpdateScoreUI(totalScore + currentLevelScore);
        }
    }

    /// <summary>
    /// Unlike UpdateCoin, this method and UpdateBitCoin replace the stored value instead of adding
    /// to it.
    /// </summary>
    public void UpdateGem(int gem)
    {
        this.gem = gem;
        GameUI.ins.UpdateGemUI(gem);
    }


    public void UpdateBitCoin(int BitCoin)
    {
        this.BitCoin = BitCoin;
        GameUI.ins.UpdateBitCoinUI(BitCoin);
    }

    #endregion

    public enum GAMESTATES
    {
        GAMESTATE_MENU = 0,
        GAMESTATE_PLAYING = 1,
        GAMESTATE_END = 2,
    }

    public GAMESTATES GameState;

    #region Pig Functions
    public void UpdatePigState()
    {
        piggyScript.GainWeight(coin);
    }
    #endregion

    #region Background Functions
    public void UpdateSprite(int i)
    {
        rollBGScript.ChangeScrollSprite(i);
    }
    #endregion

    public void ActivePig()
    {
        piggyScript.Activate();
    }

    //pig move forward
    public void PigMove()
    {
        piggyScript.Move();
    }

    #region Spawn Pipe function

    public void ActivePipeSpawner()
    {
        spawnPipeScript.Create(true);
    }
    #endregion

    #region Change To Next Level
    /// <summary>
    /// Passes false to the spawner's Create, as GameOver does, whereas ActivePipeSpawner passes
    /// true.
    /// </summary>
    public void ShowEndingBonus()
    {
        spawnPipeScript.Create(false);
        rollBGScript.MoveEndingBonus(true);
    }

    /// <summary>
    /// The increment comes first, so the sprite and the difficulty use the new level. Clearing
    /// coins sends 0 to the pig's GainWeight.
    /// </summary>
    public void UpdateLevel()
    {
        currentLevel++;
        coin = 0;
        UpdateCoin(coin);
        UpdateScore(0, false);
        UpdateSprite(currentLevel);
        rollBGScript.ResetEndingBonusPos();
        piggyScript.Reset();
        UpdateDifficulty_new();
    }
    #endregion

    #region ResetPig & Level
    public void ResetPig()
    {
        piggyScript.Reset();
        spawnPipeScript.RecycleAllPipes();
        SoundManager.ins.PlayLevelMusic(currentLevel);
    }
    /// <summary>
    /// currentLevel is set to 1 before UpdateSprite and UpdateDifficulty_new so that both use level
    /// 1.
    /// </summary>
    public void ResetLevel()
    {
        coin = 0;
        UpdateCoin(coin);
        UpdateScore(0, true);
        currentLevel = 1;
        UpdateSprite(currentLevel);
        UpdateDifficulty_new();
        piggyScript.Reset();
        spawnPipeScript.RecycleAllPipes();
        SoundManager.ins.PlayMenuMusic();
    }
    #endregion

    #region Game Play & Game Over
    /// <summary>
    /// Must run through StartCoroutine: after 3 seconds it shows the tap-to-start button and plays
    /// the level's music.
    /// </summary>
    public IEnumerator StartPlay()
    {
        yield return new WaitForSeconds(3f);
        GameUI.ins.ShowTapToStartBtn(true);
        SoundManager.ins.PlayLevelMusic(currentLevel);
    }
    #endregion

    /// <summary>
    /// Setting the end state makes later coin triggers do nothing. Coins are kept, so
    /// UpdatePigState reapplies the current weight, and the reward request sends -1 in place of the
    /// multiplier.
    /// </summary>
    public void GameOver()
    {
        WebViewCheck.ins.CheckToken();
        spawnPipeScript.Create(false);
        rollBGScript.ResetEndingBonusPos();
        GameState = GAMESTATES.GAMESTATE_END;
        camEffect.ShakeCamera();
        piggyScript.Dead();
        GameUI.ins.ShowGameOver();
        SoundManager.ins.PlayGameOverMusic();
        UpdatePigState();
        if (GameUI.ins.finishSignUp)
        {
            WebViewCheck.ins.RequestReward(currentLevel.ToString(), "-1", coin.ToString());
        }
    }

    
}
