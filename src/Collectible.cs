/*
 * When the coin-collector object enters this trigger, the coin adds its value, scaled by the night
 * multiplier, to the running coin totals. It then updates the coin achievements, spawns a pooled
 * feedback effect at the player and removes itself.
 */
using UnityEngine;

public class Collectible : MonoBehaviour
{
	
	private GameMaster masterScript;
	private GameObject player;
	public int coinValue = 1;
	private Animation coinAnim;
	public GameObject feedbackObject;
	public bool isPattern;
	private int apocalypseMultiplier = 1;
	private ObjectPool objPool;
	private AchievementManager achManager;
	
	void Start ()
	{
		// The collector is looked up by tag only once, in Start, so it must already exist when the
		// coin starts.
		player = GameObject.FindGameObjectWithTag("coinCollector");
		masterScript = GameMaster.Instance;
		objPool = ObjectPool.instance;
		achManager = AchievementManager.Instance;
		coinAnim = GameMaster.Instance.coinAnim;
	}
	
	void OnTriggerEnter (Collider other)
	{
		if (other.gameObject == player) {
			// At night, character index 2 gets 4x and any other character gets 2x. For example, a
			// coin worth 10 collected at night with character 2 adds 40 to each total.
			if (!DayNightManager.Instance.isDay) {
				if (CharacterManager.Instance.currentCharacterIndex == 2)
					apocalypseMultiplier = 4;
				else
					apocalypseMultiplier = 2;
			} else
				apocalypseMultiplier = 1;

			coinAnim.Play("CoinAnim",PlayMode.StopAll);
			masterScript.BasicCoins += coinValue * apocalypseMultiplier;
			achManager.SetProgressToAchievement("One does not simply",masterScript.BasicCoins);
			masterScript.TotalCoinsCollected += coinValue * apocalypseMultiplier;
			masterScript.CoinsThisLife += coinValue * apocalypseMultiplier;
			achManager.SetProgressToAchievement("Worth it",masterScript.CoinsThisLife);
			achManager.SetProgressToAchievement("Like a sir",masterScript.CoinsThisLife);
			
			// This check uses the raw coinValue, so the multiplier never affects whether a coin
			// counts as a bag.
			if(coinValue>=10)
				achManager.AddProgressToAchievement("Bag Grabber",1);

			objPool.GetObjectForType(feedbackObject.name, player.transform.position, true);
			// Pattern coins are only deactivated in place; all other coins are returned to the
			// pool.
			if (!isPattern)
				objPool.PoolObject(gameObject);
			else
				gameObject.SetActiveRecursively(false);
		}
	}
}
