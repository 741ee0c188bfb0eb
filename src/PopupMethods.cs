/*
 * Runs a popup dialog. Enabling it sets the shared ButtonMethods popupOn flag. Cancel, also bound
 * to Escape, hides the whole popup, clears that flag and restores Time.timeScale when GameMaster
 * marked play as interrupted. Confirm handlers forward purchases, save and reload, quit, or store
 * an entered player name.
 */
using UnityEngine;

public class PopupMethods : MonoBehaviour
{
    public string iOSAdress;
    public string androidAdress;
    public bool isPopupName;
    public UIButton OKButton;
    public SpriteText nameText;
    public LeaderboardPanel leaderboardPanel;
    private void OnEnable()
    {
        ButtonMethods.Instance.popupOn = true;
    }
    public void CallURL()
    {
        // Only an iPhone player gets iOSAdress; every other platform, including the editor, opens
        // androidAdress.
        Application.OpenURL(Application.platform == RuntimePlatform.IPhonePlayer ? iOSAdress : androidAdress);
    }
    public void Cancel()
    {
        // Deactivating from the root hides the whole popup hierarchy, not just this object.
        transform.root.gameObject.SetActiveRecursively(false);
        ButtonMethods.Instance.popupOn = false;
        if (GameMaster.Instance.wasInGame == true)
        {
            Time.timeScale = 1.0f;
            GameMaster.Instance.wasInGame = false;
        }
    }
    void QuitConfirm()
    {
        Application.Quit();
    }

    void MenuConfirm()
    {
        // Time is restored before the level loads, since a paused timeScale would otherwise carry
        // into level 2.
        Time.timeScale = 1.0f;
        
        SaveManager.Instance.SaveGameData();
        Application.LoadLevel(2);
    }

    void DiscoConfirm()
    {
        CharacterPanel.Instance.DiscoBuyConfirm();
        transform.root.gameObject.SetActiveRecursively(false);


    }

    void RobotConfirm()
    {
        CharacterPanel.Instance.RobotBuyConfirm();
        transform.root.gameObject.SetActiveRecursively(false);


    }

    void EvilConfirm()
    {
        CharacterPanel.Instance.EvilBuyConfirm();
        transform.root.gameObject.SetActiveRecursively(false);


    }


    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Cancel();
        }

        if (isPopupName == true)
        {
            // This check runs every frame, so OK stays disabled while the text is the placeholder
            // or empty, and NameConfirm cannot store either.
            if (nameText.Text == "Type Here" || nameText.Text == string.Empty)
            {
                Debug.Log("NAME IS OK ******************");
                OKButton.SetControlState(UIButton.CONTROL_STATE.DISABLED);

            }
            else
            {
                Debug.Log("NAME IS BAD ******************");
                OKButton.SetControlState(UIButton.CONTROL_STATE.NORMAL);

            }
        }
    }

    void RemoveText()
    {

        nameText.Text = string.Empty;
    }

    void NameConfirm()
    {

        // The name is stored before RegisterPlayer runs, and Cancel then closes the popup and
        // resumes play if it was paused.
        GameMaster.Instance.PlayerName = nameText.Text;
        leaderboardPanel.RegisterPlayer();
        Cancel();

    }







}
