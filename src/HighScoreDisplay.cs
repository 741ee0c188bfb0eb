/*
 * A test panel drawn with Unity's immediate-mode GUI for the high score service. Start finds the
 * scene's iXHighScoreBinding once. Each OnGUI pass draws text fields and buttons whose clicks
 * start that binding's coroutines to create a player, post a score, query ranks and fetch top-X
 * lists, all for mode "1". Each pass also reads the binding's latest response text, turns it into
 * Score rows with HighscoreTools.getDataScoreTransform, and shows them tab-separated inside a
 * scroll view.
 */
using UnityEngine;
using System.Collections.Generic;

public class HighScoreDisplay : MonoBehaviour {

	
	public GUISkin MySkin;        // Skin package name
	iXHighScoreBinding hs;         // iXHighScoreBinding script
	string stringScores;          // Scores in raw format 
	string innertext = null;
	
	public int x = 20;
	public int y = 140;
	public int width  = 460;
	public int height = 200;
	

	
	public int xPF = 20;
	public int yPF = 50;
	public int widthPF = 200;
	public int heightPF = 20;

	
	public int xPH = 20;
	public int yPH = 20;
	public int widthPH = 200;
	public int heightPH = 20;
	
	public int xRef = 20;
	public int yRef = 100;
	public int widthRef = 170;
	public int heightRef = 20;
	
	

	// Deplacement du scrollingText
	public Vector2 scrollPosition = Vector2.zero;
	
	private string stringToEditEasy = "PlayerAEasy";
	private string stringToEditHard = "PlayerBHard";
	private string stringToEditTOP = "10";
	
	
	
	private string stringToEditScoreEasy = "100";
	private string stringToEditScoreHard = "50";
	
	
	
	
	
	void Awake () {

	}
	
	void Start(){
		// Looked up once and then used by every button handler and by the results view in OnGUI.
		hs = (iXHighScoreBinding) FindObjectOfType(typeof(iXHighScoreBinding));
	}
	
	
	void Update () {
		
	}
	
	
	void OnGUI()	{
		
		if (MySkin!=null)				// Apply Skin
			GUI.skin = MySkin;
	
		
		// PAusing GameObject
		if (GUI.Button(new Rect(100,300,100  ,20),"Pause")) {
			// A time scale of 0 freezes time-scaled updates, but OnGUI keeps running, so the
			// resume button stays clickable.
			Time.timeScale = 0.0f;
		}
		
		//RESUME GameObject
		if (GUI.Button(new Rect(100,600,100,20),"resume")) {
			Time.timeScale = 1.0f;
		}
		
		
		// The field is capped at 25 characters, and its text is the player name used by the
		// create, send and rank buttons.
		stringToEditEasy = GUI.TextField(new Rect(xPF,yPF, widthPF,heightPF),stringToEditEasy,25);
		
		
		if(GUI.Button(new Rect(xPF+widthPF+10,yPF, 160  ,20),"Create Player (easy field)")) {
			StartCoroutine(hs.postPlayerName(stringToEditEasy,"idIPhone","lg",1));
		}
		
		// The x position chains the earlier widths and 10-pixel gaps, so with the defaults it is
		// 20+200+10+160+10 = 400.
		stringToEditScoreEasy = GUI.TextField(new Rect(xPF+widthPF+10+160+10,yPF,50,heightPF),stringToEditScoreEasy,25);
		
		
		
		if(GUI.Button(new Rect(xPF+widthPF+10+160+10+50+10,yPF, 120  ,20),"Send Easy Mode")) {
			StartCoroutine(hs.postPlayerScore(stringToEditEasy,stringToEditScoreEasy,"1"));
		}
		
		
		if(GUI.Button(new Rect(xPF+widthPF+10+50+120+20+180,yPF, 160  ,20),"Global Easy Rank")) {
			StartCoroutine(hs.getGlobalPlayerRank(stringToEditEasy,"1"));
		}
		
		if(GUI.Button(new Rect(xPF+widthPF+10+50+120+20+180+180,yPF, 140  ,20),"Actual Easy Rank")) {
			StartCoroutine(hs.getActualPlayerRank(stringToEditEasy,"1"));
		}

		
		if(GUI.Button(new Rect(xRef,yRef, widthRef  ,20),"Refresh Global Easy")) {
			// TryParse writes straight into the binding's iMaxTOP before the coroutine starts;
			// unparsable text such as "abc" sets it to 0.
			int.TryParse(stringToEditTOP, out hs.iMaxTOP);
			StartCoroutine(hs.getGlobalTOPX("1"));
		}
		
		// Placed two button widths plus gaps to the right of xRef, so it sits beside both refresh
		// buttons.
		GUI.Label(new Rect(xRef+widthRef+20+widthRef+20,yRef, 50  ,20), "TOPX =" );
		
		stringToEditTOP = GUI.TextField(new Rect(xRef+widthRef+20+widthRef+80,yRef,50,20),stringToEditTOP,25);

		
		if(GUI.Button(new Rect(xRef,yRef+25, widthRef  ,20),"Refesh Actual Easy")) {
			int.TryParse(stringToEditTOP, out hs.iMaxTOP);
			StartCoroutine(hs.getActualTOPX("1"));
		}
		
		


		
		// The content height is height*20, which is 4000 pixels with the defaults. The content
		// width is width-20, which leaves room for the scrollbar.
		scrollPosition = GUI.BeginScrollView(new Rect(x,y,width,height), scrollPosition, new Rect(0, 0, width-20, height*20));
		
		// The response is parsed again on every GUI event, so the list always reflects the
		// binding's latest response. Each record has 5 fields.
		List<Score> list = HighscoreTools.getDataScoreTransform(hs.sResultPostReturn,5);
		
		// The text is reset on each pass so that rows do not pile up across calls.
		innertext = "";
		foreach(Score item in list){
			innertext += "\t\t" + item.position.ToString() + "\t\t" + item.pseudoname + "\t\t" + item.mode + "\t\t" + item.score.ToString() + "\t\t" + item.date + "\n";
		}
		
		// The returned text is stored but rebuilt on the next pass, so any edits typed into the
		// area are discarded.
		innertext = GUI.TextArea(new Rect(5,5,width-20,height*20), innertext );
		
		
		GUI.EndScrollView();
		
		

		return;
	}
	
	

}
