/*
 * Singleton kept across scenes that copies game state to and from PreviewLabs.PlayerPrefs under
 * fixed string keys. SaveGameData writes the selected character, each sheep's bought flag,
 * GameMaster's profile and upgrade counters, and each achievement's earned flag and progress, then
 * flushes. LoadGameData reads the same keys back into those objects. Keys built from names tie
 * saved data to those names, so renaming a sheep or achievement leaves its old value unread.
 * ResetSave clears memory, refreshes the character and upgrades, and wipes storage.
 */
using UnityEngine;
using System;

public class SaveManager : MonoBehaviour {

    private static SaveManager instance;

    private void Awake()
    {
      // Runs in every instance's Awake, including duplicates that are about to remove themselves.
      Application.targetFrameRate = 60;
        // A second instance destroys only its SaveManager component, not its GameObject.
        DontDestroyOnLoad(this);
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(this);
        }
    }

    /// <summary>
    /// Holds the first instance whose Awake ran.
    /// </summary>
    public static SaveManager Instance
    {
        get
        {
            return instance;
        }
    }

    public void SaveGameData()
    {
        Debug.Log("Saving");
        // Character
        PreviewLabs.PlayerPrefs.SetInt("CurrentCharacter", CharacterManager.Instance.currentCharacterIndex);
        foreach (CharacterSheep sheep in CharacterManager.Instance.sheeps)
        {
            // Key is the sheep's name followed by "Bought". LoadTitleScreenData reads three such
            // keys directly.
            PreviewLabs.PlayerPrefs.SetBool(sheep.name+"Bought", sheep.bought);
        }

        PreviewLabs.PlayerPrefs.SetString("PlayerName", GameMaster.Instance.PlayerName);
        PreviewLabs.PlayerPrefs.SetInt("JumpBoosters", GameMaster.Instance.JumpBooster);
        PreviewLabs.PlayerPrefs.SetInt("RocketBoosts", GameMaster.Instance.RocketBooster);
        PreviewLabs.PlayerPrefs.SetInt("BasicCoins", GameMaster.Instance.BasicCoins);
        PreviewLabs.PlayerPrefs.SetInt("TotalCoinsCollected", GameMaster.Instance.TotalCoinsCollected);
        PreviewLabs.PlayerPrefs.SetInt("ApocalypseSurvived", GameMaster.Instance.NbApocSurvived);
        PreviewLabs.PlayerPrefs.SetInt("BestDistance", GameMaster.Instance.BestDistance);
        PreviewLabs.PlayerPrefs.SetInt("LongestJump", GameMaster.Instance.LongestJump);
        PreviewLabs.PlayerPrefs.SetInt("BestHeight", GameMaster.Instance.BestHeight);

        PreviewLabs.PlayerPrefs.SetInt("UpgradePoints", GameMaster.Instance.TotalUpgradePoint);
        PreviewLabs.PlayerPrefs.SetInt("MoneyNeeded", GameMaster.Instance.MoneyNeededForNextPts);
        PreviewLabs.PlayerPrefs.SetInt("HatPoint", GameMaster.Instance.HatPoint);
        PreviewLabs.PlayerPrefs.SetInt("ShoesPoint", GameMaster.Instance.ShoesPoint);
        PreviewLabs.PlayerPrefs.SetInt("MagnetPoint", GameMaster.Instance.MagnetPoint);
        PreviewLabs.PlayerPrefs.SetInt("CapePoint", GameMaster.Instance.CapePoint);


        foreach (Achievement achiev in AchievementManager.Instance.Achievements)
        {
            PreviewLabs.PlayerPrefs.SetBool(achiev.Name + "Earned", achiev.Earned);
            // Earned and progress are stored separately, so partial progress survives a reload.
            PreviewLabs.PlayerPrefs.SetFloat(achiev.Name + "Progress", achiev.currentProgress);
        }

        PreviewLabs.PlayerPrefs.Flush();
    }

    public void LoadGameData()
    {
        Debug.Log("Loading");
        // Unlike ResetSave, loading does not call ChangeCharacter or SetUpgrades; it only assigns
        // the stored values.
        CharacterManager.Instance.currentCharacterIndex = PreviewLabs.PlayerPrefs.GetInt("CurrentCharacter");
        foreach (CharacterSheep sheep in CharacterManager.Instance.sheeps)
        {
            sheep.bought = PreviewLabs.PlayerPrefs.GetBool(sheep.name + "Bought");
        }

        GameMaster.Instance.PlayerName = PreviewLabs.PlayerPrefs.GetString("PlayerName");
        GameMaster.Instance.RocketBooster = PreviewLabs.PlayerPrefs.GetInt("RocketBoosts");
        GameMaster.Instance.JumpBooster = PreviewLabs.PlayerPrefs.GetInt("JumpBoosters");
        GameMaster.Instance.TotalCoinsCollected = PreviewLabs.PlayerPrefs.GetInt("TotalCoinsCollected");
        GameMaster.Instance.BasicCoins = PreviewLabs.PlayerPrefs.GetInt("BasicCoins");
        GameMaster.Instance.NbApocSurvived = PreviewLabs.PlayerPrefs.GetInt("ApocalypseSurvived");
        GameMaster.Instance.BestDistance = PreviewLabs.PlayerPrefs.GetInt("BestDistance");
        GameMaster.Instance.LongestJump = PreviewLabs.PlayerPrefs.GetInt("LongestJump");
        GameMaster.Instance.BestHeight = PreviewLabs.PlayerPrefs.GetInt("BestHeight");

        GameMaster.Instance.TotalUpgradePoint = PreviewLabs.PlayerPrefs.GetInt("UpgradePoints");
        GameMaster.Instance.MoneyNeededForNextPts = PreviewLabs.PlayerPrefs.GetInt("MoneyNeeded");
        GameMaster.Instance.HatPoint = PreviewLabs.PlayerPrefs.GetInt("HatPoint");
        GameMaster.Instance.ShoesPoint = PreviewLabs.PlayerPrefs.GetInt("ShoesPoint");
        GameMaster.Instance.MagnetPoint = PreviewLabs.PlayerPrefs.GetInt("MagnetPoint");
        GameMaster.Instance.CapePoint = PreviewLabs.PlayerPrefs.GetInt("CapePoint");


        foreach(Achievement achiev in AchievementManager.Instance.Achievements)
        {
            achiev.Earned = PreviewLabs.PlayerPrefs.GetBool(achiev.Name + "Earned");
            // Progress goes through SetProgress instead of a direct field write, so whatever
            // SetProgress does also runs on load.
            achiev.SetProgress(PreviewLabs.PlayerPrefs.GetFloat(achiev.Name + "Progress"));
        }
    }

    public void LoadTitleScreenData()
    {
        // Reads three fixed keys that match the name-plus-"Bought" keys SaveGameData writes for
        // sheep named DiscoSheep, EvilSheep and RobotSheep.
        MainScreenMaster.Instance.discoBought = PreviewLabs.PlayerPrefs.GetBool("DiscoSheepBought");
        MainScreenMaster.Instance.evilBought = PreviewLabs.PlayerPrefs.GetBool("EvilSheepBought");
        MainScreenMaster.Instance.robotBought = PreviewLabs.PlayerPrefs.GetBool("RobotSheepBought");
    }

    public void ResetSave()
    {
        // Character
        CharacterManager.Instance.currentCharacterIndex = 0;
        foreach (CharacterSheep sheep in CharacterManager.Instance.sheeps)
        {
            sheep.bought = false;
        }

        // Memory is zeroed first, so ChangeCharacter below receives index 0 and SetUpgrades runs
        // after the upgrade points are cleared.
        GameMaster.Instance.PlayerName = string.Empty;
        GameMaster.Instance.NbApocSurvived = 0;

        GameMaster.Instance.LongestJump = 0;
        GameMaster.Instance.BestDistance = 0;
        GameMaster.Instance.BestHeight = 0;
        GameMaster.Instance.BasicCoins = 0;
        GameMaster.Instance.TotalCoinsCollected = 0;
        // SpecialCoins is cleared here although SaveGameData does not store it.
        GameMaster.Instance.SpecialCoins = 0;
        GameMaster.Instance.JumpBooster = 0;
        GameMaster.Instance.RocketBooster = 0;


        GameMaster.Instance.TotalUpgradePoint = 0;
        GameMaster.Instance.MoneyNeededForNextPts = 0;
        GameMaster.Instance.HatPoint = 0;
        GameMaster.Instance.ShoesPoint = 0;
        GameMaster.Instance.MagnetPoint = 0;
        GameMaster.Instance.CapePoint = 0;

        CharacterManager.Instance.ChangeCharacter(CharacterManager.Instance.currentCharacterIndex);
        PlayerModifiers.Instance.SetUpgrades();
        // Removes every stored key, including the title-screen sheep keys.
        PreviewLabs.PlayerPrefs.DeleteAll();

        foreach (Achievement achiev in AchievementManager.Instance.Achievements)
        {
            // Achievements are reset only in memory after storage is wiped; nothing is written
            // again until SaveGameData runs.
            achiev.Earned = false;
            achiev.SetProgress(0);
        }
    }
}
