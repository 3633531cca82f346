using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;

// LevelManager - Attach to level
// Manages score, coin spawns, ball spawns and respawn when player dies.

public class LevelManager : MonoBehaviour
{
	// Public - external modifiers
	public GameObject[] pointSpawns;	// Reference to poitn spawns
	public GameObject[] ballSpawns;		// Reference to ball spawns
   public GameObject pointObject;			// Reference to point object
   public int score;							// Score score
   public GameObject ScoreParent;		// Reference to score object
   private int currentScore;				// Interal var - Current score
   public GameObject deathBall;	      // Public refernce to the ball prefab
   public bool turnShieldOn;				// Flag - Shield is turned on
   public bool slowTime;					// Flag - Slow time on
	public bool bombActive;					// Flag - Bomb actvie
	private GameObject powerSquare1;		// Power square reference
	private GameObject powerSquare2;		// Power square reference
	private GameObject powerSquare3;		// Power square reference
	private GameObject powerSquare4;		// Power square reference
	private GameObject powerSquare5;		// Power square reference
	private GameObject bombRadius;			// Bomb radius reference
	private PCMovement movementScript;	// Movemtn component
   public bool StartGame; 					// Flag - Start game
   public bool pc_Dead; 					// Flag - Player character is dead
   public bool Pause; 						// Flag - Game paused
   public GameObject clockLight;			// Clock GUI light
   public GameObject shieldLight;		// Shield GUI light
   public GameObject dashLight; 			// Dash GUI light
   public bool bl_spawnObject = true;  // Whether can spawn coin objects.
   public int streak;               	// Player streak meter
   public bool bombEquipped;			   // Bomb equipped flag - be redundant
	public GameObject enemieDeathParticle; // Reference to explosion particle	
	private GameManager gameManagerScript;	// Reference to game manager
	private GoalManager goalManagerScript; // Reference to goal manager
	public float moneyEarnedInRound;			// Player earned in round
	public static float coinValue = 10;		// Coin value start value
	public static float _increaseCoinValue = 5;	// Amount the coin value grows by
	private float scoreDifferenceIncreaseGap; // Dummy score for coin
	private float idleTimer = 1.5f;     //Time player has to initiate game
	public static float slowtimer;			// Slow time, slow time widget

	// Object Pools:
	public List<GameObject> li_AllBalls = new List<GameObject>();	// List of all balls instantiated
	public List<GameObject> ballPool = new List<GameObject>();		// List of ball GameObjects
	public int pooledAmount = 30;												// Amount of balls instanstiationed at once
	public List<Vector3> li_BallVelocity = new List<Vector3>();	// List of all ball velocitiesd - Not used
	public List<GameObject> ballDeathParticlePool = new List<GameObject>(); // List of ball destruction effect
	public int ballParticlePoolAmount = 30;									 // Size of ball destruction effect list

	public GameObject Bases;					// GameObject reference to Bases
	public GameObject PC;					   // GameObject reference to pc model parent
	public GameObject border;					// Border edge exterior boundary
	private float resultsCooldown = 0.001f;// Time delay to count up  score
	public GameObject resultsScreen;			// Results screen UI
	private float countedCoins;					// Coins counted up so far
	private float resultsCooldownTime;		// Cool down to count  score
	private Vector3 v3_PCStartPos;			// Start pos of pc

	public GameObject pausemenu;				// Pause menu
	private ItemManager itemManagerScript;	// Item manager reference
	
	private bool newAnimationPlayOnce;	// Prevent a new animation occuring too often

	// New results screen
	private Animation coinsToWalletAnimation;	// Reference to coin overlay animation
	private Animation scoreFromGameAnimation;	// Reference to new animation
	private Vector3 coinsToWalletScale;			// Coin animation scale
	private Vector3 coinstoWalletPos;			// Coin animation position
	private bool playScoreAnimation;				// trigger for score annimation
	private bool playScoreToWalletOnce;			// Trigger for score to wallet animation
	private bool playHighScoreAnimation;		// Trigger for high score animation
	private float pauseCoinWallet = 1;			// Pauses coin wallet ends
	public GameObject pcStartBase;				// Reference to the first base
  			
	// High score overlay
	private GameObject newAnimation;				// New high score animation
	private bool removeBars;						// Trigger for removing UI bars 
	
	// Global variables for the effects user gets when they choose to reset
	private int perkAmountEquipped;				// Amount of power ups asisgned by ball manager

	public GameObject textSpawn;			// General mesh - unsure... is leftover

	// Goals
	private TextMesh resultsScreenGoal;				// Goal screen text mesh component
	private TextMesh resultsScreenGoalReward;		// Goal screen reward text mesh component	
	private GameObject resultsNewHighScore;		// New high score meter
	public bool goalComplete;						// Goal complete flag

	public GameObject goalTick;						// Goal complete gui element

	public bool disableMusic;							// Disable music
	public bool disableAudio;							// Disable audio
	
	// Hidden easter egg text when highscore is not beaten
	public bool runSamOnce;								// trigger to ensure easter egg executes once
	public GameObject under10_1;				// Easter egg
	public GameObject under10_2;				// Easter egg
	public GameObject over10_1;				// Easter egg
	public GameObject over10_2;				// Easter egg
	public GameObject over20_1;				// Easter egg
	public GameObject over20_2;				// Easter egg
	public GameObject over50_1;				// Easter egg
	public GameObject over50_2;				// Easter egg
	private int ammtToUse;						// amount of powerups used (widget)

	private bool addWalletAmountOnce;		// Trigger to control a once only action
	private bool setnewGoal;					// Flag for assigning new goal

	private SpriteRenderer flashRedSprite; // Flash red when boss wins
	private SpriteRenderer flashCoinShopSprite; // Flash green when players wins
	private SpriteRenderer flashLoadOutGreen;		// Flash green load out	
	private SpriteRenderer flashHomeGreen;			// Flash green home 

	public static bool flashGreen;			// Trigger for flashgreen on result screen
	public static bool flashRed;			// Trigger forflashRed on result screen
	public static bool MoneyAdded; 			// Flag done by flashgreen alters how game reacts

	public bool sendcoinsoundOnce;			// Audio trigger -  coins

	/// <summary>
	/// Capping at 50 fps depends on vsync being off, because Unity ignores targetFrameRate while
	/// vSyncCount is above zero.
	/// </summary>
	private void Awake()
	{
		//Override Cap FPS, to 50.
		Application.targetFrameRate	= 50;

		// Enabled for Andriod, level need testing.
		// Disables vsync: Pauses the game / Batches draw calls.
		QualitySettings.vSyncCount = 0;
	}
	
    private void Start()
	{
		// GameObject.Find only returns active objects, so every lookup here must run before the
		// matching SetActive(false) further down, such as goalTick, Bases, border and
		// resultsScreen.
		newAnimation = GameObject.Find ("newAnimationParent");

		//setItems
		PC = GameObject.Find("PC");
		resultsNewHighScore = GameObject.Find ("NewIcon");
			
		// Goal management
		resultsScreenGoal = GameObject.Find ("GoalResultsScreen").GetComponent<TextMesh>();
		resultsScreenGoalReward = GameObject.Find ("ResultsEarnText").GetComponent<TextMesh>();
		goalManagerScript = GameObject.Find ("GoalManager").GetComponent<GoalManager> ();
		goalTick = GameObject.Find("GoalTickAnimation");
		// goalTick is found before it is hidden, because later Find calls could not reach it once
		// it is inactive.
		goalTick.SetActive(false);
				
		// Set up start and Bases points inside the world
		pcStartBase = GameObject.Find("Base1");
		Bases = GameObject.Find("Tidy_Base");

		// Dynamic text
		textSpawn = GameObject.Find("TextSpawn");

		// Visual Feedback Var's		
		GameObject.Find ("CoinsResults").GetComponent<TextMesh>().text = "" + GameManager.Money;
				
		flashRedSprite = GameObject.Find ("CoinsGreenResults").GetComponent<SpriteRenderer>();
		flashCoinShopSprite = GameObject.Find ("CoinsGreenShop").GetComponent<SpriteRenderer>();
		// Both coin flash sprites start fully transparent and share one colour, so they differ
		// only in the sprite itself.
		Color temp = flashRedSprite.color;
		temp.a = 0;
		flashRedSprite.color = temp;
		flashCoinShopSprite.color = temp;

		//pool balls for efficency
		PoolBalls();

		//Results screen section
		resultsScreen = GameObject.Find("Tidy_ResultsScreen");
		coinsToWalletAnimation = GameObject.Find("CoinsFromGame").GetComponent<Animation>();
		scoreFromGameAnimation = GameObject.Find("ScoreFromGame").GetComponent<Animation>();
		coinstoWalletPos = coinsToWalletAnimation.transform.localPosition;
		coinsToWalletScale = coinsToWalletAnimation.transform.localScale;

		// The coin-value step in TrackMoneyEarned is measured from this score, so it must be set
		// from the starting score.
		scoreDifferenceIncreaseGap = score;
		
		// Lighting
		clockLight = GameObject.Find ("clockLight");
		shieldLight = GameObject.Find ("shieldLight");		
		dashLight = GameObject.Find ("DashLight");		

		// Initial var's
		pc_Dead = false;					
		movementScript = GameObject.Find("PC").GetComponent<PCMovement>();		
		currentScore = score;		
		ballSpawns = GameObject.FindGameObjectsWithTag("BallSpawns");			
		pointSpawns = GameObject.FindGameObjectsWithTag("PointSpawner");
		ScoreParent = GameObject.Find("Score");
		bombRadius = GameObject.Find("BombRadius");

		border = GameObject.Find ("Border");

		//Call to game manager		
		gameManagerScript = this.GetComponent<GameManager>();
				
		// Set Pc position start		
		v3_PCStartPos = PC.transform.position;				
		
		// Set Pc start base
		Bases.SetActive(false);
		border.SetActive(false);

		itemManagerScript = GameObject.Find("ItemManager").GetComponent<ItemManager>();

		// The player starts on the first base, not at v3_PCStartPos; Reset later returns it to
		// v3_PCStartPos and then calls ResetPCPos again.
		PC.transform.position = pcStartBase.transform.position;
		PC.GetComponent<PCMovement>().ResetPCPos();


		// Easter egg text
		under10_1 = GameObject.Find("Under10_01");
		under10_2 = GameObject.Find("Under10_02");
		over10_1 = GameObject.Find("Over10_01");
		over10_2 = GameObject.Find("Over10_02");
		over20_1 = GameObject.Find("Over20_01");
		over20_2 = GameObject.Find("Over20_02");
		over50_1 = GameObject.Find("Over50_01");
		over50_2 = GameObject.Find("Over50_02");

		// Set easter eggs to false
		under10_1.GetComponent<SpriteRenderer>().enabled = false;
		under10_2.GetComponent<SpriteRenderer>().enabled = false;
		over10_1.GetComponent<SpriteRenderer>().enabled = false;
		over10_2.GetComponent<SpriteRenderer>().enabled = false;
		over20_1.GetComponent<SpriteRenderer>().enabled = false;
		over20_2.GetComponent<SpriteRenderer>().enabled = false;
		over50_1.GetComponent<SpriteRenderer>().enabled = false;
		over50_2.GetComponent<SpriteRenderer>().enabled = false;

		// Hide results screen
		resultsScreen.SetActive(false);

		GameObject.Find("PC").GetComponent<PCMovement>().tutorial.SetActive(false);
		
		//Results Screen - GreenMoney
		flashLoadOutGreen = GameObject.Find ("CoinBoarderGreen").GetComponent<SpriteRenderer>();
		flashHomeGreen = GameObject.Find ("CoinsGreenHome").GetComponent<SpriteRenderer>();		

	}// End of Start
			
	// Update is called once per frame
	void Update()
	{

		// Pressing "w" sets the stored high score to 0 at any time, in any state.
		if(Input.GetKeyDown("w"))
		{
			PlayerPrefs.SetFloat("HighScore", 0);
		}	

		// When in level - track score is runnning and bomb is active, bombActive is managed by coins		
		if(StartGame && !Pause)
		 {
			 // bombRadius is only switched on here; turning it off is left to other code.
			 if(bombActive) // Must be started this way as BombActive manager is coins, turns on and off while in game
				bombRadius.SetActive(true);

			
			TrackScore();			
		 }								

		// Results Screen
		if(gameManagerScript.GameState == "Results")
		{
			showResults();
		}
		else 
		{
			resultsScreen.SetActive(false);		
		}


		// Track goal
		if (gameManagerScript.GameState == "InGame" && GoalManager.goalID == 3) 
		{	
			CheckGoal(gameManagerScript.perkedUsed);				
		}
		
		// Slow time section
		if(slowTime)
		{
			slowtimer += Time.deltaTime;
		
			// Slow time lasts a little over 3 seconds of scaled time, then the timer restarts from
			// 0.
			if(slowtimer > 3)
			{
				slowTime = false;
				slowtimer = 0;				
			}			
		}

		// Flash coin - Shop box and Loadout box
		if(flashGreen)
		{			
			flashCoinShopSprite.enabled = true;
			flashLoadOutGreen.enabled = true;
			flashHomeGreen.enabled = true;
			
			// PingPong over 0.5 divided by 0.5 gives a value from 0 to 1 and back, with a full
			// cycle every second. Alpha follows it.
			float lerp = Mathf.PingPong(Time.time, 0.5f) / 0.5f;
			float t = Mathf.Lerp(0.0f, 1.0f, lerp);			
			
			Color temp = flashLoadOutGreen.color;
			temp.a = t;
			
			flashCoinShopSprite.color = temp;
			flashLoadOutGreen.color = temp;
			flashHomeGreen.color = temp;
			
			// The flash ends the first time the curve is at or below 0.1, at most one cycle after
			// it starts, and leaves the sprites transparent and disabled.
			if (lerp <= 0.1) 
			{
				t = 0;
				temp.a = t;
				
				flashCoinShopSprite.color = temp;
				flashLoadOutGreen.color = temp;
				flashHomeGreen.color = temp;
				
				flashGreen = false;
				
				flashHomeGreen.enabled = false;
				flashCoinShopSprite.enabled = false;
				flashLoadOutGreen.enabled = false;
							
			}
				
		}// End of flashGreen
		
		if(flashRed)
		{			
			flashRedSprite.enabled = true;			
			
			float lerp = Mathf.PingPong(Time.time, 0.5f) / 0.5f;
			float t = Mathf.Lerp(0.0f, 1.0f, lerp);			
			
			Color temp = flashRedSprite.color;
			temp.a = t;			
			
			flashRedSprite.color = temp;
			if (lerp <= 0.1) 
			{
				t = 0;
				temp.a = t;				
		
				flashRedSprite.color = temp;
				flashRedSprite.enabled = false;
				
				flashRed = false;						
			}			
		}// End of flashRed
	}// End of Update
		
	/// <summary>
	/// The pool size is fixed when Start runs, so no more than pooledAmount balls can ever be
	/// active.
	/// </summary>
	void PoolBalls()
	{
		for (int i = 0; i < pooledAmount; i++) 
		{
			GameObject ball = (GameObject)Instantiate(deathBall);
			ball.SetActive(false);
			ballPool.Add(ball);
		}		
	}

	void PoolDeathParticle()
	{
		for (int i = 0; i < ballParticlePoolAmount; i++) 
		{
			GameObject particle = (GameObject)Instantiate(enemieDeathParticle);
			particle.SetActive(false);
			ballDeathParticlePool.Add(particle);
		}		
	}
	
	/// <summary>
	/// Only runs while StartGame is set and the game is not paused.
	/// </summary>
	void TrackScore()
	{	
		if(slowTime) // When we have the slow time question mark this can go
		{
			// Track balls in scene
			if (!GameObject.Find ("DeathBall(Clone)")) 
			{
				slowTime = false;
			}
		}
		
		// Track Score, Player good boy, track streaky
		if (currentScore != score) 
		{
			// li_AllBalls only grows during a round and is cleared in Reset, so after 30 spawns no
			// more balls appear until the next reset.
			if (li_AllBalls.Count < 30) 
			{	
				// Random.Range with ints excludes the upper bound, so this picks 0 to 3. At least
				// four objects tagged BallSpawns must exist.
				int spawnPoints = Random.Range (0, 4);
				
				// If every pooled ball is already active, nothing spawns, but currentScore is
				// still updated below.
				for (int i = 0; i < ballPool.Count; i++)
				{
					if (!ballPool[i].activeInHierarchy)
					{
						ballPool[i].transform.position = ballSpawns [spawnPoints].transform.position;

						ballPool[i].SetActive(true);
						
						li_AllBalls.Add (ballPool[i].gameObject);
						
						break;
					}
				}
				
				if (GoalManager.goalID == 9) 
				{
					CheckGoal (li_AllBalls.Count);
				}
				// currentScore is updated in both branches, so the same score change never spawns
				// twice.
				currentScore = score;
			}
			else
			{
				currentScore = score;
			}

			//Always checking money
			TrackMoneyEarned (coinValue);
		}
	}
	
	/// <summary>
	/// Adds the current coin value for each score change. Once score is at least 10 past the last
	/// step point, the value rises by _increaseCoinValue.
	/// </summary>
	void TrackMoneyEarned(float _coinValue)
	{
		if(scoreDifferenceIncreaseGap != score)// Different to the normal score tracker
		{			
			moneyEarnedInRound += _coinValue;		
			float f_diff = score - scoreDifferenceIncreaseGap;
			
			if(f_diff >= 10)
			{
				// coinValue is static and carries across rounds; Reset puts it back to 12 or 10
				// depending on the skin.
				coinValue += _increaseCoinValue;
				scoreDifferenceIncreaseGap = score;
			}			
		}
	}
	
	/// <summary>
	/// Adds the round's coins to the global wallet and saves them. Calling it twice for one round
	/// adds them twice.
	/// </summary>
	public void SendCoinToGameManager()
	{		
		GameManager.Money += moneyEarnedInRound;
		PlayerPrefs.SetFloat("Coins", GameManager.Money);
	}
		
	void Play()
	{
		AudioSource audio = GetComponent<AudioSource>();
		
		audio.clip = GetComponent<SoundBank>().li_Sounds[0].audioClip;			
		audio.volume = 0.7f;				
				
		audio.Play();		
	}	

	public static void ResetGameMusic()
	{
		if (GameObject.Find("PC").GetComponent<PCMovement>().skinChosen != "Disco") 
		{
			Camera.main.GetComponent<AudioSource> ().clip = GameObject.Find ("PC").GetComponent<PCMovement>().standardMusic;
			Camera.main.GetComponent<MoveCamera> ().inGameTheme = GameObject.Find ("PC").GetComponent<PCMovement>().standardMusic;
			Camera.main.GetComponent<AudioSource>().Play();
		} 
		else 
		{
			Camera.main.GetComponent<AudioSource> ().clip = GameObject.Find ("PC").GetComponent<PCMovement>().discoMusic;
			Camera.main.GetComponent<MoveCamera> ().inGameTheme = GameObject.Find ("PC").GetComponent<PCMovement>().discoMusic;
			Camera.main.GetComponent<AudioSource> ().Play ();
		}
	}

	// Used to be complete, however with the results screen redesign we still need this	
	public void UpdateScore()
	{
		// Number format		
		ScoreParent.GetComponent<TextMesh>().text = "" + score;
		
		gameManagerScript.totalPoints = gameManagerScript.totalPoints + 1;
	}

	//If the player sleects skip, it should assume the end of the cycle...
	//actually... unsure, tha animation is on and needs to be cancelled for point
	//increases into the money needs to cancel too, coins needs instant add to
	//account, no player
	public void SkipResults(string buttonUsed)
	{
		if(buttonUsed == "Home")
		{

			//Super quick but, if no animation then this is bad so craft player variable update function

			if(!addWalletAmountOnce)
			{
				addWalletAmountOnce = true;
				gameManagerScript.totalCoins += moneyEarnedInRound;	
				SendCoinToGameManager();	
			}
		}
		else if(buttonUsed == "Play")
		{
			// As for Home, the coins are sent unless the wallet animation has already sent them.
			if(!addWalletAmountOnce)
			{
				addWalletAmountOnce = true;
				gameManagerScript.totalCoins += moneyEarnedInRound;
				SendCoinToGameManager();	
			}
		}
	}
	
	// Changed quite significantly, made clearer for future development needs & easter egg added
	private void showResults()
	{
		// Variables
		resultsScreen.SetActive(true);
		GameObject resultsScoreText = GameObject.Find("ScoreFromGame");
		GameObject resultsCoinText = GameObject.Find("CoinsFromGame");													
		resultsScreenGoal.text = "" + goalManagerScript.UpdateResultsScreenGoal();	
		resultsScreenGoalReward.text = "" + goalManagerScript.UpdateResultsScreenGoalReward();

		// goalComplete is cleared right after the reward is paid, so the reward is added once even
		// though this method runs every frame.
		if (goalComplete) 
		{
			flashGreen = true;
			goalTick.SetActive(true);
			goalTick.GetComponent<SpriteRenderer>().enabled = true;
			goalTick.GetComponent<Animation>().Play();

			goalComplete = false;
			// The reward is taken from the last goal in li_usedGoals, which must be the goal just
			// completed.
			GameManager.Money += goalManagerScript.li_usedGoals[goalManagerScript.li_usedGoals.Count - 1].reward;
			// The new goal is assigned in the reset coroutine, not here, so the results screen
			// still shows the completed goal.
			setnewGoal = true;
		}
		
		// Track score
		if(!scoreFromGameAnimation.isPlaying && !newAnimationPlayOnce)
		{
			// Determine game type...
			// STORY MODE...
			if (GameManager.gamesPlayed <= 3) 
			{
				GameManager.gamesPlayed++;
			}

			FuseAPI.RegisterCurrency (1, perkAmountEquipped);
			FuseAPI.RegisterLevel (1);

			FuseAPI.RegisterCurrency (2, (int)moneyEarnedInRound);
			FuseAPI.RegisterLevel (2);

			GameObject.Find ("CoinsResults").GetComponent<TextMesh>().text = "" + GameManager.Money;		
			
			scoreFromGameAnimation.Play ();
			newAnimationPlayOnce = true;
						
			resultsCoinText.GetComponent<Renderer>().enabled = false;
			resultsCoinText.GetComponentInChildren<SpriteRenderer>().enabled = false;

			AudioBank.RecieveSound(7, false);
		}		
		
		// The score is posted in both branches. playHighScoreAnimation makes this block run only
		// once per results screen.
		if(GameObject.Find("newAnimationParent") && !newAnimation.GetComponentInChildren<Animation>().isPlaying && !playHighScoreAnimation)
		{			
			if(score > gameManagerScript.highScore)
			{
				LeaderBoardManager.PostScore(score);
				
				newAnimation.SetActive(true);
				newAnimation.GetComponentInChildren<Animation>().Play();
				playHighScoreAnimation = true;
										
				if(GoalManager.goalID == 1) 
				{
					CheckGoal(score);
				}

				gameManagerScript.highScore = score;

				// The new high score is saved and then loaded again, so the game manager's state
				// matches what was stored.
				gameManagerScript.Save();
				gameManagerScript.Load();
			}
			else
			{
				// Easter egg

				LeaderBoardManager.PostScore(score);

				newAnimation.GetComponentInChildren<Animation>().Stop();
				playHighScoreAnimation = true;
				newAnimation.SetActive(false);
				
				// runSamOnce stops a second text from showing until Reset clears it.
				if(!runSamOnce)
				{
					SamText();
				}
			}

			if(GoalManager.goalID == 8) 
			{
				CheckGoal(score);
			}
		}

		// Count up score
		resultsScoreText.GetComponent<TextMesh>().text = "" + score;
				
		// Count up coins
		if(resultsCooldownTime < Time.realtimeSinceStartup && !scoreFromGameAnimation.isPlaying)
		{			
			resultsCoinText.GetComponent<Renderer>().enabled = true;
			resultsCoinText.GetComponentInChildren<SpriteRenderer>().enabled = true;
			
			// The step size depends on the final score. Above 1000 it is 100; 500 to 1000 is 50;
			// 101 to 499 is 20; 100 or less is 5. Example: 130 coins at step 5 take 26 frames.
			if(score > 1000)
				countedCoins = AmountoIncrease(100,countedCoins);	                
			else if(score >=  500 && score <= 1000)
				countedCoins = AmountoIncrease(50,countedCoins);		                
			else if(score >  100 && score < 500)
				countedCoins = AmountoIncrease(20,countedCoins);				
			else if(score <= 100)
				countedCoins = AmountoIncrease(5,countedCoins);

			if(!sendcoinsoundOnce)
			{
				sendcoinsoundOnce = true;
			}
				
			//Display
			resultsCoinText.GetComponent<TextMesh>().text = "" + countedCoins;
					
		    // Reset cooldown
		    resultsCooldownTime = resultsCooldown + Time.realtimeSinceStartup;
		}

		// Once the wallet animation has finished, the wallet text is refreshed each frame, but the
		// coins are sent only once per round.
		if(playScoreToWalletOnce && !coinsToWalletAnimation.isPlaying)
		{ 			
			// Disable screen...
			coinsToWalletAnimation.gameObject.GetComponent<MeshRenderer>().enabled = false;
			coinsToWalletAnimation.gameObject.GetComponentInChildren<SpriteRenderer>().enabled = false;
			GameObject.Find("CoinsResults").GetComponent<TextMesh>().text = "" + GameManager.Money;
			
			if(!addWalletAmountOnce)
			{
				flashGreen = true;
		        MoneyAdded = true;
				SendCoinToGameManager();				
				addWalletAmountOnce = true;
			}
		}
	}

	// Easter egg text, uses the score and a random number to determine what to show
	private void SamText()
	{		
		int _rnd = chooseTitle();
				
		if(score > 0 && score < 10)
		{
			// _rnd is 0 to 9, so the first text shows in 4 of 10 cases and the second in 6 of 10.
			if(_rnd > 5)
			{
				under10_1.GetComponent<SpriteRenderer>().enabled = true;
			}
			else
			{
				under10_2.GetComponent<SpriteRenderer>().enabled = true;
			}
		}		
		else if(score >= 10 && score < 20)
		{
			if(_rnd > 5)
				{
					over10_1.GetComponent<SpriteRenderer>().enabled = true;
				}
				else
				{
					over10_2.GetComponent<SpriteRenderer>().enabled = true;
				}
			
		}
		else if(score >= 20 && score < 50)
		{
			if(_rnd > 5)
			{				
				over20_1.GetComponent<SpriteRenderer>().enabled = true;
			}
			else
			{
				over20_2.GetComponent<SpriteRenderer>().enabled = true;
			}			
		}
		else if(score >= 50)
		{
			if(_rnd > 5)
			{
				over50_1.GetComponent<SpriteRenderer>().enabled = true;
			}
			else
			{
				over50_2.GetComponent<SpriteRenderer>().enabled = true;
			}			
		}
		
		runSamOnce = true;
	}
	
	// Random number for easter egg
	private int chooseTitle()
	{
		return Random.Range(0, 10);
	}
	
	// How money is incremented, could be improved to be a wallet... but need to think
	private float AmountoIncrease(float amountToIncrease, float currentMoney)
	{ 		
		float _tempMoney = currentMoney + amountToIncrease;		
		
		// When the next step would reach or pass the round's total, the display snaps to the exact
		// total.
		if(_tempMoney < moneyEarnedInRound) 
			return _tempMoney;
		else
		{
			
			// pauseCoinWallet counts down only while the count is capped. It is reset to 1 after
			// the animation starts and again in the reset coroutine.
			pauseCoinWallet -= Time.deltaTime;
			
			if(pauseCoinWallet < 0 && !playScoreToWalletOnce && !coinsToWalletAnimation.isPlaying)
			{
				// Coins to wallet animation occured
				
				AudioBank.RecieveSound(4, false);
				
				coinsToWalletAnimation.Play ();							
				
				playScoreToWalletOnce = true;			
				pauseCoinWallet = 1;			
			}
			
			return moneyEarnedInRound;
		}				
	}

	// Animation to move itemholder at start of the game.
	public void playGUIAnimation()
	{				
		Animation Anim = GameObject.Find("ItemAreaGUI").GetComponent<Animation>();		
		Anim.CrossFade("ItemHolderDropDown");
	}
	
	public void RewindGUIAnimation()
	{
		Animation Anim = GameObject.Find("ItemAreaGUI").GetComponent<Animation>();		
		Anim.CrossFade("ItemHolderGoUp");
	}

	// GOALS 

	public void CheckHighScore()
	{
	}

	// Inform GoalManager to check score during InGame state.
	public void CheckGoal(int temp)
	{
		goalManagerScript.CheckIfGoalComplete (temp);
	}

	// Reset - called at many points
	public void Reset(string gameState)
	{		
		// Easter egg texts, false all
		under10_1.GetComponent<SpriteRenderer>().enabled = false;
		under10_2.GetComponent<SpriteRenderer>().enabled = false;
		over10_1.GetComponent<SpriteRenderer>().enabled = false;
		over10_2.GetComponent<SpriteRenderer>().enabled = false;
		over20_1.GetComponent<SpriteRenderer>().enabled = false;
		over20_2.GetComponent<SpriteRenderer>().enabled = false;
		over50_1.GetComponent<SpriteRenderer>().enabled = false;
		over50_2.GetComponent<SpriteRenderer>().enabled = false;
		
		// Setting the gap and score to 0 together lets the coin step in the next round start
		// counting from zero.
		scoreDifferenceIncreaseGap = 0;

		runSamOnce = false;

		// Clear all the balls
		li_AllBalls.Clear ();	
		
		// Reset AniationBox
		newAnimation.SetActive(true);
		
		// Reset PC
		PC.GetComponent<PCMovement>().pcTarget = pcStartBase;
		PC.GetComponent<CircleCollider2D> ().radius = 1.2f;
		UpdateScore();
		removeBars = false;

		// Reset score and streak
		score = 0;
		GameObject.Find("Score").GetComponent<TextMesh>().text = "" + score;

		streak = 0;
					
		GameObject.Find("InputPosition").transform.position = new Vector3(0,0,0);

		// Reset currentScore to score , score trackers
		currentScore = 0;
		moneyEarnedInRound = 0f;

		if(PC.GetComponent<PCMovement>().skinChosen == "Gold")
		{
			coinValue = 12;
		}else{
			coinValue = 10;
		}
		
		countedCoins = 0;
		
		// Balls are collected before any are disabled, because the tag search only finds active
		// objects.
		GameObject[] deathBalls = GameObject.FindGameObjectsWithTag("DeathBall");
				
		ScoreParent.GetComponent<TextMesh>().text = "" + score;
					
		if(GameObject.Find("CoinResults"))
		{
			GameObject.Find("CoinResults").GetComponent<SpriteRenderer>().enabled = false;
		}
		
		if (GameObject.Find("Shield") && GameObject.Find("Shield").GetComponent<SpriteRenderer>()) 
		{
			GameObject.Find("Shield").GetComponent<SpriteRenderer>().enabled = false;	
		}
		
		if(GameObject.FindGameObjectWithTag("Coin"))
		{
			GameObject[] coins = GameObject.FindGameObjectsWithTag("Coin");
			
			for (int coinsNum = 0; coinsNum < coins.Length; coinsNum++)
			{
				Destroy(coins[coinsNum].gameObject);
			}
		}
		
		foreach (GameObject ball in deathBalls)
		{
			ball.gameObject.SetActive(false);
		}
		
		// Level Design Start position for CircleCollider2D
		PC.GetComponent<CircleCollider2D>().enabled = true;
		PC.transform.position = v3_PCStartPos;

		ItemManager powerUpManagerScript = GameObject.Find("ItemManager").GetComponent<ItemManager>();
		powerUpManagerScript.li_equippedPowerUps.Clear();
		powerUpManagerScript.li_equippedPowerUps.Clear();	

		// Wait to reset everythign to stop player dying once button is pressed
		StartCoroutine(wait(0.25f, gameState));

	}// End reset

	// Reset 2, using coroutine because of kinematic update issues
	IEnumerator wait(float waitTime, string state)
	{	
		yield return new WaitForSeconds(waitTime);	

		addWalletAmountOnce = false;

		// Reset item manager
		ItemManager powerUpManagerScript = GameObject.Find("ItemManager").GetComponent<ItemManager>();
		
		// Reset active powerup
		powerUpManagerScript.itemSeletced = false;		

		// Stops a bug where points would not spawn again
		powerUpManagerScript.bl_spawnPoints = true;		

		// Stop a bug where power ups would now spawn, needed to prevent null references...
		powerUpManagerScript.bl_spawnPowerUp = false;
	
		powerUpManagerScript.spawnTimer = 10;
		powerUpManagerScript.spawnerselected = false;
		
		powerUpManagerScript.particleTimer = 0.5f;		
		powerUpManagerScript.pointParticleTimer = 0.4f;
		powerUpManagerScript.pointParticleOnce = false;
		powerUpManagerScript.foundPointSpawn = false;
		powerUpManagerScript.spawnParticleOnce = false;
		powerUpManagerScript.foundSpawn = false;

		powerUpManagerScript.li_equippedPowerUps.Clear();	

		powerUpManagerScript.jumpAmount = 0;
		powerUpManagerScript.li_chosenitems.Clear();

		gameManagerScript.GameState = state;
		gameManagerScript.perkedUsed = 0;

		goalTick.GetComponent<SpriteRenderer> ().enabled = false;
		goalTick.SetActive (false);


		sendcoinsoundOnce = false;

		#region HideIcons		
		GameObject.Find("shieldLight").GetComponent<SpriteRenderer>().enabled = false;
		GameObject.Find("clockLight").GetComponent<SpriteRenderer>().enabled = false;
		GameObject.Find("DashLight").GetComponent<SpriteRenderer>().enabled = false;
		GameObject.Find("Bomblight").GetComponent<SpriteRenderer>().enabled = false;
		#endregion HideIcons

		// setnewGoal is set only when a goal was completed on the results screen.
		if (setnewGoal) 
		{
			// Choose new goal... then disable flag
			goalManagerScript.AssignNewGoal ();	
		}
		
		setnewGoal = false;
		// The wallet animation moves and scales its object, so the position and scale saved in
		// Start are put back for the next round.
		coinsToWalletAnimation.transform.localPosition = coinstoWalletPos;
		coinsToWalletAnimation.transform.localScale = coinsToWalletScale;
		playHighScoreAnimation = false;
		playScoreAnimation = false;
		pauseCoinWallet = 1;
		playScoreToWalletOnce = false;			
		newAnimationPlayOnce = false;
		MoneyAdded = false;
		
		newAnimationPlayOnce = false;
		
		turnShieldOn = false;
		slowTime = false;
		bombActive = false;
		Bases.SetActive(false);
		border.SetActive(false);
				
		pc_Dead = false;			

		newAnimationPlayOnce = false;

		bombEquipped = false;
		
		StartGame = false;
		Pause = false;
				
		GameObject[] inGameGUI = GameObject.FindGameObjectsWithTag("LoadOutBtn");
		
		// Only objects tagged LoadOutBtn that have an EquipItem component are reset.
		for(int i = 0; i < inGameGUI.Length; i++)
		{
			if(inGameGUI[i].GetComponent<EquipItem>())
			{
				inGameGUI[i].GetComponent<EquipItem>().Reset();
			}
		}
		
		if(GameObject.Find("Shield"))
		{
			GameObject shield = GameObject.Find("Shield");		
			shield.GetComponent<SpriteRenderer>().enabled = false;
		}

		if(GameObject.Find("pcAnimation"))
		{
			GameObject.Find("pcAnimation").GetComponent<SpriteRenderer>().enabled = true;
		}
		
		PC.SetActive(true);
		PC.GetComponent<CircleCollider2D>().enabled = true;
		PC.GetComponentInChildren<SpriteRenderer>().enabled = true;
		// DontRequireReceiver keeps SendMessage from logging an error when no component on PC has
		// a Reset method.
		PC.SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
		PC.GetComponent<PCMovement> ().ResetPCPos ();
	}	
}
