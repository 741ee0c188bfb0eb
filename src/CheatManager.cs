/*
 * Draws an on-screen test menu. A toggle button shows or hides buttons that grant 1000 coins, a
 * rocket booster or a jump booster, or reset the save, and a debug text shows whether a Facebook
 * post has been made.
 */
using UnityEngine;

public class CheatManager : MonoBehaviour
{

	public CharacterMotorC characterMotor;
	private string cheatTxt;
	private bool cheat;
	public CharacterController controller;
	public TextMesh debugText;

	void Start ()
	{
		cheat = false;
		cheatTxt = "Cheat OFF";
	}
	
	void OnGUI ()
	{
		if (GUI.Button(new Rect(200, 30, 100, 25), cheatTxt)) {
			cheat = !cheat;
			if (cheat)
				cheatTxt = "Cheat ON";
			else
				cheatTxt = "Cheat OFF";
		}

		// Updated on every OnGUI pass, so the label follows m_MessagePosted without needing any
		// event.
		if (debugText)
			debugText.text = "Message Posted = " + FacebookAPI.Instance.m_MessagePosted;

		if (cheat) {
			if (GUI.Button(new Rect(305, 30, 100, 25), "Give Cash"))
				GameMaster.Instance.BasicCoins += 1000;
			
			if (GUI.Button(new Rect(305, 60, 100, 25), "Give Rkt"))
				GameMaster.Instance.RocketBooster += 1;
			
			if (GUI.Button(new Rect(410, 60, 100, 25), "Give Jump"))
				GameMaster.Instance.JumpBooster += 1;

			if (GUI.Button(new Rect(515, 60, 100, 25), "Reset"))
				SaveManager.Instance.ResetSave();
		}
	}
}
