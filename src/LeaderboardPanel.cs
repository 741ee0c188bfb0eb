/*
 * Registers the player on the leaderboard under the name they typed, and posts their best
 * distance as their score.
 */
using UnityEngine;

public class LeaderboardPanel : MonoBehaviour
{
	public iXHighScoreBinding highScore;
	public string mode = "1";

	public void RegisterPlayer()
	{
		StartCoroutine(highScore.postPlayerName(GameMaster.Instance.PlayerName, "idIPhone", "lg", 1));
		StartCoroutine(highScore.postPlayerScore(GameMaster.Instance.PlayerName, GameMaster.Instance.BestDistance.ToString(), mode));
	}
}
