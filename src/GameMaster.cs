/*
 * Runs one play session of the runner. Each frame it measures the player's distance and height
 * from the spawn point, raises the best records, feeds achievement progress and refreshes the HUD
 * text. A fall below yPosToDie, or a call to KillSheep, leads to ResetGame, which moves the player
 * back to the spawn, reinitialises the child generators and restarts play after a short delay
 * through SetGameStart. Coin, booster and upgrade-point counters are plain properties here;
 * SaveManager loads them in Awake and saves them on quit or pause. Other scripts reach this object
 * through the static Instance, which is set only between Awake and OnDestroy.
 */
using UnityEngine;

public class GameMaster : MonoBehaviour
{
	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so Instance is null before the first Awake and after
	/// this object is destroyed.
	/// </summary>
	private static GameMaster instance;
	
	public Camera cameraRef;
	public GameObject spawnpointRef;
	
	public GameObject playerPrefab;
	
	public GameObject[] objectToDestroyIfPurchased;
	
	public GameObject buyPopup;
	
	public GameObject tutoUpgrade;
	public GameObject tutoMove;
	
	public CameraFollow cameraFollow;
	
	public SpriteText collectibleTextMesh;
	public SpriteText currentDistanceMesh;
	public SpriteText jumpButtonText;
	public SpriteText rocketButtonText;

	public GameObject pauseText;
	
	public SpriteText bestDistanceMesh;
	public GameObject newHighScoreMesh;

	public EmergencyJump jumpScript;

	private ObjectGenerator[] generators;

	private EnvironmentGenerator[] envGenerators;

	/// <summary>
	/// Coin total at which the next upgrade point becomes affordable; Start computes it and
	/// UpdateTextMesh compares BasicCoins against it.
	/// </summary>
	[HideInInspector]
	public int MoneyNeededForNextPts;

	private int currentDistance;
	private int currentHeight;
	
	private string playerName = "..";
	private bool mGameStart;
	private bool mGameNotStarted;
	/// <summary>
	/// Guards KillSheep so a second hit during the death delay does not queue another reset, and
	/// keeps a fall in that delay from resetting at once; SetGameStart clears it.
	/// </summary>
	private bool sheepDead = false;

	/// <summary>
	/// Set by ShowBuyPopup; true only when that call was the one that froze time.
	/// </summary>
	public bool wasInGame;
		
	public GameObject deathFXNormal;
	public GameObject deathFXDisco;
	public GameObject deathFXEvil;
	public GameObject deathFXRobot;

	private int coinThisLife = 0;
	private int totalCoinsCollected = 0;
	private int longestJump = 0;
	private int nbApocSurvived = 0;
	private int bestDistance = 0;
	private int bestHeight = 0;

	private int basicCoins = 0;
	private int specialCoins = 0;
	
	private int totalUpgradePoint = 0;
	private int qteJumpBooster = 0;
	private int qteRocketBooster = 0;
	
	private int qteCapePoint = 0;
	private int qteMagnetPoint = 0;
	private int qteHatPoint = 0;
	private int qteShoesPoint = 0;

	private AchievementManager achievementManager;
	
	/// <summary>
	/// The sheep counts as fallen below this height, and the automatic cloud jump fires within 5
	/// units above it.
	/// </summary>
	public float yPosToDie = -5.0f;
	public float basePrice = 100;
	public float priceModifier = 1;

	public int rocketPrice = 200;
	public int springPrice = 200;
	private int maxTotalUpgradePoint = 40;

	private Transform playerTransform;

	public Animation coinAnim;
	public Animation jumbBonusAnim;
	public Animation trampoBonusAnim;
	
	public string PlayerName 
	{ 
		get { return playerName; }
		set { playerName = value; }
	}

	public bool GameStart 
	{ 
		get { return mGameStart; }
		set { mGameStart = value; }
	}
	
	public bool GameNotStarted 
	{ 
		get { return mGameNotStarted; } 
		set { mGameNotStarted = value; }
	}
	
	public int CurrentDistance 
	{
		get { return currentDistance; }
		set { currentDistance = value; }
	}

	public int BestDistance 
	{
		get { return bestDistance; }
		set {  bestDistance = value; }
	}

	public int LongestJump 
	{
		get { return longestJump; }
		set {  longestJump = value; }
	}

	public int BestHeight 
	{
		get { return bestHeight; }
		set {  bestHeight = value; }
	}

	public int NbApocSurvived 
	{
		get { return nbApocSurvived; }
		set {  nbApocSurvived = value; }
	}
	
	public int TotalCoinsCollected 
	{
		get { return totalCoinsCollected; }
		set {  totalCoinsCollected = value; }
	}

	public int BasicCoins 
	{
		get { return basicCoins; }
		set {  basicCoins = value; }
	}

	public int CoinsThisLife 
	{
		get { return coinThisLife; }
		set {  coinThisLife = value; }
	}

	public int SpecialCoins 
	{
		get { return specialCoins; }
		set {  specialCoins = value; }
	}
	
	public int JumpBooster 
	{
		get { return qteJumpBooster; }
		set { qteJumpBooster = value; }
	}

	public int RocketBooster 
	{
		get { return qteRocketBooster; }
		set { qteRocketBooster = value; }
	}
	
	public int TotalUpgradePoint 
	{
		get { return totalUpgradePoint; }
		set 
		{ 
			totalUpgradePoint = value;
		}
	}
	
	public int MaxTotalUpgradePoint {
		get { return maxTotalUpgradePoint; }
		set
		{ 
			maxTotalUpgradePoint = value;
		}
	}

	public int CapePoint 
	{
		get { return qteCapePoint; }
		set { qteCapePoint = value; }
	}

	public int MagnetPoint 
	{
		get { return qteMagnetPoint; }
		set { qteMagnetPoint = value; }
	}

	public int HatPoint 
	{
		get { return qteHatPoint; }
		set { qteHatPoint = value; }
	}

	public int ShoesPoint 
	{
		get { return qteShoesPoint; }
		set { qteShoesPoint = value; }
	}
	
	private void Awake()
	{
		instance = this;
		
		// These values are zeroed before LoadGameData runs, so whatever the load sets takes their
		// place.
		CurrentDistance = 0;		
		BestDistance = 0;
		BasicCoins = 0;
		SpecialCoins = 0;

		// Generators are gathered once from this object's children, and ResetGame reinitialises
		// exactly these.
		generators = GetComponentsInChildren<ObjectGenerator>();
		envGenerators = GetComponentsInChildren<EnvironmentGenerator>();
		
		SaveManager.Instance.LoadGameData();
		
		if (PlayerName == null)
			PlayerName = "..";
		
		achievementManager = AchievementManager.Instance;
		
		// When the game is marked as purchased, every listed object is destroyed and null entries
		// are skipped.
		if (GameVersion.Instance.isPurchased) {
			foreach (GameObject objectIterator in objectToDestroyIfPurchased) {
				if (objectIterator != null) {
					Destroy(objectIterator);
				}
			}	
		}
	}
	
	private void Start()
	{
		// Start runs after Awake, so this overrides any cap the load step may have set.
		MaxTotalUpgradePoint = 40;
		playerTransform = playerPrefab.transform;
		// The price grows geometrically with the points owned: round(basePrice ×
		// priceModifier^points). With basePrice 100, priceModifier 1.2 and 3 points, 100 × 1.728 =
		// 172.8, which rounds to 173. With the default modifier of 1, the price stays at 100.
		MoneyNeededForNextPts = (int) Mathf.Round(basePrice*(Mathf.Pow(priceModifier, TotalUpgradePoint) ) );
		GameStart = true;
		
		GameNotStarted = false;
		
		bestDistanceMesh.Text = "Highscore " + BestDistance.ToString();
		
		tutoMove.SetActiveRecursively(true);
		tutoUpgrade.SetActiveRecursively(false);
		
		if (FacebookAPI.Instance.m_MessagePosted) {
			achievementManager.SetProgressToAchievement("Facebook Message", 1f);
		}
	}
	
	private void Update()
	{
		// Positions come from playerTransform, which Start caches, so this check only guards the
		// prefab reference.
		if (playerPrefab != null)
		{
			// Distance is the horizontal offset from the spawn point, truncated toward zero: x
			// 123.7 against a spawn at x 0 gives 123.
			CurrentDistance = (int) (playerTransform.position.x - spawnpointRef.transform.position.x);
			achievementManager.SetProgressToAchievement("Are we there yet?", CurrentDistance);
			achievementManager.SetProgressToAchievement("Challenge accepted", CurrentDistance);
			achievementManager.SetProgressToAchievement("Party Y U NO close?!", CurrentDistance);
			achievementManager.SetProgressToAchievement("Forever alone...", CurrentDistance);
			achievementManager.SetProgressToAchievement("You shall not party!", CurrentDistance);
			
			currentHeight = (int) (playerTransform.position.y - spawnpointRef.transform.position.y);
			// Because the comparison is >=, an equal height also reports progress again.
			if (currentHeight >= BestHeight) {
				BestHeight = currentHeight;
				achievementManager.SetProgressToAchievement("So damn high!", BestHeight);
			}
			
			// The best is raised to the current distance, so once a run passes the old record the
			// label stays on for the rest of that run. After a reset the distance drops and the
			// label turns off.
			if (CurrentDistance >= BestDistance) {
				BestDistance = CurrentDistance;
				newHighScoreMesh.renderer.enabled = true;
			}
			else
			{
				newHighScoreMesh.renderer.enabled = false;
			}
			
			CheckForDeath();
			
			UpdateTextMesh();
		}
	}
	
	public void GiveCashForDistance(int bonus) {
		if(bonus != 0) {
			coinAnim.Play("CoinAnim", PlayMode.StopAll);
			BasicCoins += bonus;
			achievementManager.SetProgressToAchievement("One does not simply", BasicCoins);
		}
	}

	public void GiveCashForTrampoline(int bonus) {
		if(bonus != 0) {
			coinAnim.Play("CoinAnim", PlayMode.StopAll);
			BasicCoins += bonus;
			achievementManager.SetProgressToAchievement("One does not simply", BasicCoins);
		}
	}

	private void CheckForDeath()
	{
		// With yPosToDie at -5, the cloud jump fires below y 0 if a booster is left and it is off
		// cooldown; below y -5 the run resets.
		if (playerPrefab.transform.position.y < yPosToDie+5 && JumpBooster > 0 && !jumpScript.inCooldown)
		{
			jumpScript.Activate ();
			AchievementManager.Instance.SetProgressToAchievement("Trust the Cloud", 1f);
		}
		
		if (!sheepDead && playerPrefab.transform.position.y < yPosToDie)
		{
			// The reset happens at once here, whereas KillSheep waits two seconds.
			mGameStart = false;

			ResetGame();
		}
	}

	public void UpdateTextMesh() {
		// Each label is assigned only when its text differs, so an unchanged label is not
		// rewritten every frame.
		if(currentDistanceMesh.Text != CurrentDistance.ToString() + " Meters")
			currentDistanceMesh.Text = CurrentDistance.ToString() + " Meters";
		
		if(collectibleTextMesh.Text != "x " + BasicCoins.ToString())
			collectibleTextMesh.Text = "x " + BasicCoins.ToString();
		
		if(jumpButtonText.Text != JumpBooster.ToString())
			jumpButtonText.Text = JumpBooster.ToString();

		if(rocketButtonText.Text != RocketBooster.ToString())
			rocketButtonText.Text = RocketBooster.ToString();
		
		if(CurrentDistance >= 15 && tutoMove.active)
			tutoMove.SetActiveRecursively(false);
		
		// The upgrade prompt shows while coins cover the next point's price and the cap is not
		// reached. The upgrade tutorial appears only before the first point is bought.
		if(BasicCoins >= MoneyNeededForNextPts && TotalUpgradePoint < MaxTotalUpgradePoint)
		{
			if(!pauseText.active) {
				pauseText.active = true;
				pauseText.animation.Play("In");
			}
			
			// The idle loop restarts whenever it is not playing, for example after the "In" clip
			// ends.
			if(!pauseText.animation["Idle"].enabled) {
				pauseText.animation.Play("Idle");
			}
			
			if(TotalUpgradePoint == 0 && !tutoUpgrade.active) {
				tutoUpgrade.SetActiveRecursively(true);
			}
		}
		else if(pauseText.active) {
			pauseText.active = false;
		}
	}

	public void ResetGame()
	{
		// Bonuses are cleared and velocity is zeroed along with the teleport, so the sheep carries
		// no momentum from the fall into the new run.
		SheepController.Instance.RemoveJumpBonus();
		SheepController.Instance.RemoveTrampoBonus();
		playerPrefab.transform.position = spawnpointRef.transform.position;
		CharacterMotorC.Instance.movement.velocity = Vector3.zero;	

		CharacterManager.Instance.ChangeCharacter(CharacterManager.Instance.currentCharacterIndex);
		DayNightManager.Instance.SetDay();
		
		bestDistanceMesh.Text = "Highscore " + BestDistance.ToString();
		
		// The generators rebuild their content around the player, who is now back at the spawn.
		foreach(ObjectGenerator objectGenerator in generators)
		{
			objectGenerator.Initialise();
		}

		foreach (EnvironmentGenerator envGen in envGenerators)
		{
			envGen.Initialise();
		}

		//Sets sun position
		Vector3 sunPos = playerPrefab.transform.position;
		// The sun is placed 1000 units ahead of the spawn, below it and far back in depth, before
		// its intro animation plays.
		sunPos.x += 1000;
		sunPos.y = -7;
		sunPos.z = 600;
		DayNightManager.Instance.sunParent.position = sunPos;
		DayNightManager.Instance.sunFX.animation.Play("SunIn");
		
		CoinsThisLife = 0;
		
		cameraFollow.Reset();

		// Play resumes 0.8 s later, and SetGameStart also clears sheepDead.
		Invoke ("SetGameStart", 0.8f);
	}
	
	public void KillSheep()
	{
		if(!sheepDead)
		{
			mGameStart = false;
			sheepDead = true;
			
			//Death animation
			Instantiate(CharacterManager.Instance.sheeps[CharacterManager.Instance.currentCharacterIndex].deathPrefab, playerPrefab.transform.position, Quaternion.identity);
			SheepAnimator.Instance.root.SetActiveRecursively(false);

			// The death path runs KillSheep, then ResetGame after 2 s, then SetGameStart 0.8 s
			// later, so gameplay is off for about 2.8 s in total.
			Invoke("ResetGame", 2.0f);
		}
	}
	
	public void SetGameStart()
	{
		sheepDead = false;
		mGameStart = true;
	}
	
	//Called if the user quits the game
	void OnApplicationQuit ()
	{
		SaveManager.Instance.SaveGameData();
	}
	
	//Called when the application is suspended (user alt+tabs) on desktop platforms
	void OnApplicationPause ()
	{
		SaveManager.Instance.SaveGameData();
	}
	
	private void FacebookButtonPressed() {
		FacebookAPI.Instance.PostScoreUpMessage();
	}
	
	public static GameMaster Instance {
	    get { return instance; }
	}
	
	private void ShowBuyPopup() {
		buyPopup.SetActiveRecursively(true);
		
		// The game is paused only if time was running at normal speed; wasInGame records whether
		// this call did the pausing.
		if(Time.timeScale == 1) {
			Time.timeScale = 0f;
			wasInGame = true;
		}
		else {
			wasInGame = false;
		}
	}

    private void OnDestroy()
    {
        instance = null;
    }
}
