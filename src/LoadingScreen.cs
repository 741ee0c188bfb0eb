/*
 * Shows a randomly chosen gameplay tip, then loads the scene named in nextLevelName in the
 * background. The Start coroutine finishes when that load completes.
 */
using UnityEngine;
using System.Collections;

public class LoadingScreen : MonoBehaviour
{
	public string nextLevelName = string.Empty;
	public SpriteText tipText;
	
	private int rnd;
	
	IEnumerator Start()
	{
		// Random.Range with int arguments excludes the maximum, so rnd is 0 through 8.
		rnd = Random.Range(0, 9);
		
		SetTipText(rnd);
		
		AsyncOperation async = Application.LoadLevelAsync( nextLevelName );
		
		yield return async;
	}
	
	/// <summary>
	/// Maps an index to a fixed tip; any index outside 0 to 7 gets the trampoline tip.
	/// </summary>
	void SetTipText(int index) {
		if(index == 0) {
			tipText.Text = "Upgrade your sheep in the Pause Menu!";
		}
		else if(index == 1) {
			tipText.Text = "Completing Deeds also gives bonus cash!";
		}
		else if(index == 2) {
			tipText.Text = "You can always switch between sheeps without losing any upgrade.";
		}
		else if(index == 3) {
			tipText.Text = "The Cloud item will activate itself if you fall off the sky.";
		}
		else if(index == 4) {
			tipText.Text = "Use the Rocket Boost item to pass through obstacles in difficult times.";
		}
		else if(index == 5) {
			tipText.Text = "Deadly traps appears only during apocalypse, but the coins are worth double!";
		}
		else if(index == 6) {
			tipText.Text = "If you like the game please share it on Facebook! There is a bonus to it!";
		}
		else if(index == 7) {
			tipText.Text = "Don't forget to post your score on the leaderboard! It's in the Deed menu!";
		}
		else {
			tipText.Text = "Try jumping on three trampolines in a row for maximum height!";
		}
	}
}
