/*
 * Drives the title screen. It loads saved title data, then shows only the sheep skins whose bought
 * flags are set. Escape opens a quit confirmation, and the play button loads the loading-screen
 * scene.
 */
using UnityEngine;

public class MainScreenMaster : MonoBehaviour
{
	private static MainScreenMaster instance;
	
	public bool discoBought;
	public bool evilBought;
	public bool robotBought;

	public GameObject discoSheep;
	public GameObject evilSheep;
	public GameObject robotSheep;

	public Popup quitPopup;
	
	private void Awake()
	{
		instance = this;
	}
	
	private void Start()
	{
		// Loading happens before UpdateCharacters, so the skins shown follow the flags as they
		// stand after the load. The quit popup starts hidden.
		SaveManager.Instance.LoadTitleScreenData();

		quitPopup.gameObject.SetActiveRecursively(false);
		
		UpdateCharacters();
	}
	
	//Update skins
	private void UpdateCharacters()
	{
		if (discoBought) 
			discoSheep.SetActiveRecursively(true);
		else
			discoSheep.SetActiveRecursively(false);		

		if (evilBought) 
			evilSheep.SetActiveRecursively(true);
		else
			evilSheep.SetActiveRecursively(false);		

		if (robotBought) 
			robotSheep.SetActiveRecursively(true);
		else
			robotSheep.SetActiveRecursively(false);		
	}
	
	private void Update()
	{
		// Each press fills in the popup text again and shows it.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			quitPopup.SetTitleText("Quit");
			quitPopup.SetContentText("Would you like to quit?");
			quitPopup.gameObject.SetActiveRecursively(true);
		}
	}
	
	private void PlayButtonPressed() {
		Application.LoadLevel("LoadingScreen1");
	}

	private void FacebookButtonPressed() {
		FacebookAPI.Instance.PostScoreUpMessage();
	}
	
	public static MainScreenMaster Instance {
	    get { return instance; }
	}
}
