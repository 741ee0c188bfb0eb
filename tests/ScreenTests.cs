/*
 * xUnit tests drive Unity scenes through the Play harness. Each test starts a scene, sometimes
 * with a setup action that seeds PreviewLabs PlayerPrefs first. It then runs scripted commands
 * such as wait, tap, key, type, open and button, and checks component state or the string that
 * Play.Run returns. Scene changes are detected by a "Scene loaded:" line in that output. Several
 * checks read shared singletons and global state: ButtonMethods.Instance, GameVersion.Instance,
 * Play.Master, Time.timeScale and the Host flags.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ScreenTests
{
	[Fact]
	public void SplashesFadeInTurnThenLoadingScreenLoads()
	{
		Play.Start("SplashScreen");
		SplashScreenManager splash = Play.Find("SplashScreenManager").GetComponent<SplashScreenManager>();
		// The waits add up to 4.9, 6.1 and 8.2 seconds, so each assertion samples the splash
		// colors at those points of the fade sequence.
		Play.Run("wait 4.9");
		Assert.Equal(splash.colorStart, splash.firstSplashMat.color);
		Play.Run("wait 1.2");
		Assert.Equal(splash.colorEnd, splash.firstSplashMat.color);
		Assert.Equal(splash.colorEnd, splash.secondSplashMat.color);
		Play.Run("wait 2.1");
		Assert.Equal(splash.colorStart, splash.secondSplashMat.color);
		Assert.Contains("Scene loaded: LoadingScreen", Play.Run("click"));
	}

	[Fact]
	public void LoadingScreenShowsATipThenLoadsTheNextScene()
	{
		Play.Start("LoadingScreen");
		SpriteText tip = Play.Find("Tip").GetComponent<SpriteText>();
		Play.Run("wait 0.5");
		Assert.NotEmpty(tip.Text);
		// The check runs while still on the loading screen, so the loaded level index must be 1
		// here.
		Assert.Equal(1, Application.loadedLevel);
		Assert.Contains("Scene loaded: TitleScreen", Play.Run("wait 1"));
	}

	[Fact]
	public void TitleScreenShowsBoughtSkinsAsksBeforeQuittingAndPlays()
	{
		// The setup action runs when the scene starts, so the bought flag is set by the time the
		// skins are shown.
		Play.Start("TitleScreen", () => PreviewLabs.PlayerPrefs.SetBool("EvilSheepBought", true));
		Play.Run("wait 0.1");
		Assert.True(Play.Find("EvilSkin").active);
		Assert.False(Play.Find("DiscoSkin").active);
		Assert.False(Play.Find("QuitPopup").active);
		Play.Run("key escape");
		Assert.True(Play.Find("QuitPopup").active);
		Assert.Equal("Would you like to quit?", Play.Find("Content").GetComponent<SpriteText>().Text);
		Assert.Contains("Scene loaded: LoadingScreen1", Play.Run("tap Play"));
	}

	[Fact]
	public void PopupsCloseOnEscapeSaveBackToTitleAndQuit()
	{
		Play.Start("Game");
		// Commands passed to one Run call execute in order.
		Play.Run("wait 0.1", "open DiscoPopup", "key escape");
		Assert.False(Play.Find("DiscoPopup").active);
		Assert.False(ButtonMethods.Instance.popupOn);
		Play.Run("open MenuPopup");
		Assert.Contains("Scene loaded: TitleScreen", Play.Run("tap MenuConfirm"));
		// Going back to the title screen must leave PlayerPrefs.txt under persistentDataPath.
		Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt")));
		// On the title screen, escape opens the quit popup and Yes sets Host.Quitting.
		Play.Run("wait 0.1", "key escape", "tap Yes");
		Assert.True(Host.Quitting);
	}

	[Fact]
	public void NameNeedsTextThenRegistersThePlayerWithTheirBestDistance()
	{
		// The seeded best distance of 42 must appear in the posted result.
		Play.Start("Game", () => PreviewLabs.PlayerPrefs.SetInt("BestDistance", 42));
		Play.Run("wait 0.1", "open NamePopup", "wait 0.1");
		UIButton ok = Play.Find("OK").GetComponent<UIButton>();
		Assert.Equal(UIButton.CONTROL_STATE.DISABLED, ok.controlState);
		Play.Run("tap NameField", "wait 0.1");
		// Tapping the field leaves it empty, and OK stays disabled until text is typed.
		Assert.Equal("", Play.Find("NameField").GetComponent<SpriteText>().Text);
		Assert.Equal(UIButton.CONTROL_STATE.DISABLED, ok.controlState);
		Play.Run("type NameField Bob", "wait 0.1");
		Assert.Equal(UIButton.CONTROL_STATE.NORMAL, ok.controlState);
		Play.Run("tap OK");
		Assert.Equal("Bob", Play.Master.PlayerName);
		Assert.False(Play.Find("NamePopup").active);
		// The posted result starts with 1, then the name, then the seeded best distance, separated
		// by semicolons.
		Assert.StartsWith("1;Bob;42;", Play.Find("HighScoreService").GetComponent<iXHighScoreBinding>().sResultPostReturn);
	}

	[Fact]
	public void FacebookLogsInSharesTheCaptionAndGivesItsDeed()
	{
		Play.Start("TitleScreen");
		string printed = Play.Run("wait 0.1", "tap Facebook");
		Assert.Contains("Successfully logged in", printed);
		Assert.Contains("twist on the platformer genre", printed);
		Play.Run("tap Play", "wait 1.2");
		Assert.True(Play.Deed("Facebook Message").Earned);
		Assert.Equal(500, Play.Master.BasicCoins);
		Assert.Contains("I'm currently at 0 meters!", Play.Run("tap FacebookButton"));
	}

	[Fact]
	public void HighscoreScreenRanksPlayers()
	{
		Play.Start("Game");
		// #0, #1 and #2 address the GUI fields by index. Alice with 300 and Bob with 500 are
		// registered, so Alice ranks 2nd.
		Play.Run("open HighscoreScreen", "wait 0.1",
			"type #0 Alice", "type #1 300", "button Create Player (easy field)", "button Send Easy Mode",
			"type #0 Bob", "type #1 500", "button Create Player (easy field)", "button Send Easy Mode",
			"type #0 Alice", "button Global Easy Rank");
		Assert.Contains("\t\t2\t\tAlice\t\t1\t\t300\t\t", Host.GuiTexts.Last());
		// With 1 typed in the third field, the refreshed list holds Bob but not Alice.
		Play.Run("type #2 1", "button Refresh Global Easy");
		Assert.Contains("Bob", Host.GuiTexts.Last());
		Assert.DoesNotContain("Alice", Host.GuiTexts.Last());
		Play.Run("button Actual Easy Rank");
		Assert.Contains("\t\t2\t\tAlice\t\t1\t\t300\t\t", Host.GuiTexts.Last());
	}

	[Fact]
	public void BuyPopupPausesAndOpensTheStoreAndTheAdAddresses()
	{
		Play.Start("Game");
		Play.Run("wait 0.1", "tap FullVersionButton");
		Assert.Equal(0, Time.timeScale);
		Assert.Contains("Opened address: https://store.example/full-version", Play.Run("tap BuyFullVersion"));
		Play.Run("tap Cancel");
		Assert.False(Play.Find("BuyPopup").active);
		Assert.Equal(1, Time.timeScale);
		Assert.Contains("Opened address: https://ads.example/offer", Play.Run("tap AdButton"));
		// Switching the device platform makes the same buttons open the iOS addresses.
		Host.Device(RuntimePlatform.IPhonePlayer);
		Assert.Contains("Opened address: https://ads.example/ios-offer", Play.Run("tap AdButton"));
		Assert.Contains("Opened address: https://store.example/ios-full-version", Play.Run("tap FullVersionButton", "tap BuyFullVersion"));
	}

	[Fact]
	public void FullVersionDropsTheOffersAndAllowsTenPointsAnItem()
	{
		Play.Start("TitleScreen");
		// The flag is set before Play, so the game scene loads without the ad and purchase
		// objects.
		GameVersion.Instance.isPurchased = true;
		Play.Run("tap Play", "wait 1.2");
		Assert.Null(Play.Find("AdButton"));
		Assert.Null(Play.Find("FullVersionButton"));
		Assert.Null(Play.Find("BuyFullVersion"));
		Play.Lift();
		Play.Master.BasicCoins = 1000;
		// Two HatPlus taps with 1000 coins bring HatPoint to 2, and HatUnlock stays hidden.
		Play.Run("wait 0.1", "tap HatPlus", "tap HatPlus");
		Assert.Equal(2, Play.Master.HatPoint);
		Assert.False(Play.Find("HatUnlock").active);
	}
}
