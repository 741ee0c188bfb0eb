/*
 * A deed: its progress toward a goal, and the coins it gives once earned. SetProgress only stores
 * the progress; AchievementManager decides when it is earned.
 */
[System.Serializable]
public class Achievement
{
	public string Name;
	public string Description;
	public int CoinValue;
	public bool Secret;
	public bool Earned;
	public float currentProgress;
	public float goal;

	public Achievement(string name, string description, float goal, int coinValue, bool secret = false)
	{
		Name = name;
		Description = description;
		this.goal = goal;
		CoinValue = coinValue;
		Secret = secret;
	}

	public void SetProgress(float progress)
	{
		currentProgress = progress;
	}
}
