/*
 * Holds the deeds and their progress. When the progress of a deed not yet earned reaches its goal,
 * the deed is earned, once, and its coins are added to the player's ("Completing Deeds also gives
 * bonus cash!"). SaveManager saves and restores the progress and the earned flags.
 */
using UnityEngine;

/// <summary>
/// Reached through the static Instance, which Awake sets and OnDestroy clears.
/// </summary>
public class AchievementManager : MonoBehaviour
{
	private static AchievementManager instance;

	/// <summary>
	/// A deed's Name is its key: the two progress methods find it by exact match. For example, "Are
	/// we there yet?" pays 50 coins once its progress reaches 500. Only the first deed is marked
	/// secret.
	/// </summary>
	public Achievement[] Achievements = new Achievement[] {
		new Achievement("Facebook Message", "Share the game on Facebook", 1, 500, true),
		new Achievement("Are we there yet?", "Run 500 meters", 500, 50),
		new Achievement("Challenge accepted", "Run 1000 meters", 1000, 100),
		new Achievement("Party Y U NO close?!", "Run 2500 meters", 2500, 250),
		new Achievement("Forever alone...", "Run 5000 meters", 5000, 500),
		new Achievement("You shall not party!", "Run 10000 meters", 10000, 1000),
		new Achievement("So damn high!", "Climb 100 meters above the start", 100, 100),
		new Achievement("One does not simply", "Own 10000 coins", 10000, 500),
		new Achievement("Trust the Cloud", "Be saved by the Cloud", 1, 50),
		new Achievement("Not bad!", "Jump 300 meters at once", 300, 100),
		new Achievement("Like a boss!", "Jump 600 meters at once", 600, 200),
		new Achievement("Imposibruuuu!!!", "Jump 1000 meters at once", 1000, 500),
		new Achievement("Me Jumpsta", "Bounce on three trampolines in a row", 1, 100),
		new Achievement("Worth it", "Collect 100 coins in one life", 100, 50),
		new Achievement("Like a sir", "Collect 500 coins in one life", 500, 200),
		new Achievement("Bag Grabber", "Grab 10 coin bags", 10, 100),
		new Achievement("Success Sheep", "Survive 5 apocalypses", 5, 250),
		new Achievement("Rocket Master", "Use 10 Rocket Boosts", 10, 100),
		new Achievement("Good guy Cloud", "Use 10 Clouds", 10, 100)
	};

	private void Awake()
	{
		instance = this;
	}

	/// <summary>
	/// Overwrites the progress. This suits values that are measured outright, such as a distance
	/// run.
	/// </summary>
	public void SetProgressToAchievement(string name, float progress)
	{
		Achievement achievement = FindAchievement(name);

		if (achievement != null) {
			achievement.SetProgress(progress);
			CheckEarned(achievement);
		}
	}

	/// <summary>
	/// Adds to the stored progress. For example, "Bag Grabber" given 1 per bag reaches its goal of
	/// 10 on the tenth call and pays 100 coins.
	/// </summary>
	public void AddProgressToAchievement(string name, float amount)
	{
		Achievement achievement = FindAchievement(name);

		if (achievement != null) {
			achievement.SetProgress(achievement.currentProgress + amount);
			CheckEarned(achievement);
		}
	}

	/// <summary>
	/// Searches in order and returns the first match. An unknown name logs a warning and returns
	/// null, and both callers then do nothing.
	/// </summary>
	private Achievement FindAchievement(string name)
	{
		foreach (Achievement achievement in Achievements) {
			if (achievement.Name == name)
				return achievement;
		}

		Debug.LogWarning("No deed named " + name);
		return null;
	}

	private void CheckEarned(Achievement achievement)
	{
		// Checking Earned first makes the coins pay only once. Progress past the goal is still
		// stored afterward.
		if (!achievement.Earned && achievement.currentProgress >= achievement.goal) {
			achievement.Earned = true;
			// The game master must exist by the time any deed is earned.
			GameMaster.Instance.BasicCoins += achievement.CoinValue;
			Debug.Log("Deed earned: " + achievement.Name);
		}
	}

	private void OnDestroy()
	{
		instance = null;
	}

	public static AchievementManager Instance {
		get { return instance; }
	}
}
