/*
 * Checks what the game keeps and pays outside a run: saved counts, the sheep and deeds, deed
 * rewards and the deeds panel, buying a sheep, the cheat menu, the nights label and some helpers.
 * Each test starts a fresh run with Play.Start and lets it run a few frames with Play.Run. Most
 * tests then lift the sheep out of reach, so landings and coins cannot change the values under
 * test. State is set straight on the singletons and read back through them or through scene
 * objects found by name.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ProgressTests
{
	[Fact]
	public void CountsCharacterAndDeedsAreSavedOnQuitAndPauseAndLoadedAgain()
	{
		Play.Start("Game");
		Play.Run("wait 0.1");
		Play.Lift();
		GameMaster gm = Play.Master;
		gm.BasicCoins = 1234;
		gm.RocketBooster = 2;
		gm.BestDistance = 321;
		gm.PlayerName = "Bob";
		CharacterManager.Instance.sheeps[3].bought = true;
		CharacterManager.Instance.ChangeCharacter(3);
		AchievementManager.Instance.AddProgressToAchievement("Rocket Master", 3);
		// Quitting writes PlayerPrefs.txt into this run's save folder, which is where the copy
		// below reads it from.
		Application.Quit();
		string saved = Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
		// Play.Start makes a new save folder, so the old file must be copied in by the hook. The
		// hook runs after the folder is set and before the scene loads, so the second run reads
		// the first run's save.
		Play.Start("Game", () => File.Copy(saved, Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt")));
		Play.Run("wait 0.1");
		gm = Play.Master;
		Assert.Equal(new object[] { 1234, 2, 321, "Bob" }, new object[] { gm.BasicCoins, gm.RocketBooster, gm.BestDistance, gm.PlayerName });
		Assert.Equal(3, CharacterManager.Instance.currentCharacterIndex);
		Assert.True(CharacterManager.Instance.sheeps[3].bought);
		Assert.True(Play.Find("SheepRobot").active);
		Assert.Equal(3, Play.Deed("Rocket Master").currentProgress);
		gm.BasicCoins = 55;
		// Suspending saves too, with each integer kept as a line such as "i BasicCoins 55".
		Play.Run("suspend");
		Assert.Contains("i BasicCoins 55", File.ReadAllLines(Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt")));
	}

	[Fact]
	public void DeedIsEarnedOnceWithItsRewardAndThePanelListsTheOpenOnes()
	{
		Play.Start("Game");
		Play.Run("wait 0.1");
		Play.Lift();
		GameMaster gm = Play.Master;
		AchievementManager deeds = AchievementManager.Instance;
		gm.BasicCoins = 0;
		// Progress of 9 does not earn the deed, but two more steps of 1 do, and its reward of 100
		// is paid once.
		deeds.AddProgressToAchievement("Rocket Master", 9);
		Assert.False(Play.Deed("Rocket Master").Earned);
		deeds.AddProgressToAchievement("Rocket Master", 1);
		deeds.AddProgressToAchievement("Rocket Master", 1);
		Assert.True(Play.Deed("Rocket Master").Earned);
		Assert.Equal(100, gm.BasicCoins);
		// The console is captured to check the warning for an unknown name, and the unknown name
		// must leave the coins at 100.
		TextWriter console = Console.Out;
		StringWriter printed = new StringWriter();
		Console.SetOut(printed);
		deeds.SetProgressToAchievement("No such deed", 1);
		Console.SetOut(console);
		Assert.Contains("Warning: No deed named No such deed", printed.ToString());
		Assert.Equal(100, gm.BasicCoins);
		Play.Run("open DeedsPanel", "wait 0.05");
		// The panel holds one item per deed that is not secret, in the manager's order. Each
		// checkbox frame is 0 for an earned deed and 1 for an open one.
		GameObject[] items = Play.Find("DeedsList").GetComponent<UIScrollList>().items.ToArray();
		string[] titles = items.Select(item => item.transform.FindChild("Title").GetComponent<SpriteText>().Text).ToArray();
		Assert.Equal(deeds.Achievements.Where(deed => !deed.Secret).Select(deed => deed.Name), titles);
		Func<string, int> checkBox = name => items[Array.IndexOf(titles, name)].transform.FindChild("CheckBox").GetComponent<PackedSprite>().animIndex;
		Assert.Equal(0, checkBox("Rocket Master"));
		Assert.Equal(1, checkBox("Worth it"));
		deeds.SetProgressToAchievement("Worth it", 100);
		// After Worth it reaches 100, tapping UpdateDeeds shows it as earned.
		Play.Run("tap UpdateDeeds");
		Assert.Equal(0, checkBox("Worth it"));
		Assert.Equal(1, checkBox("Good guy Cloud"));
	}

	[Fact]
	public void BuyingASheepTakesItsPriceAndShowsItsModelAndVisuals()
	{
		Play.Start("Game");
		Play.Run("wait 0.1");
		Play.Lift();
		GameMaster gm = Play.Master;
		gm.BasicCoins = 6000;
		// The evil sheep is not bought from 6000 coins here, yet its popup still closes.
		Play.Run("open EvilPopup", "tap EvilConfirm");
		Assert.False(CharacterManager.Instance.sheeps[2].bought);
		Assert.Equal(0, CharacterManager.Instance.currentCharacterIndex);
		Assert.False(Play.Find("EvilPopup").active);
		Play.Run("open DiscoPopup", "tap DiscoConfirm");
		// Going from 6000 to 1000 coins makes 5000 the disco sheep's price that this test expects.
		Assert.Equal(1000, gm.BasicCoins);
		Assert.True(CharacterManager.Instance.sheeps[1].bought);
		Assert.Equal(1, CharacterManager.Instance.currentCharacterIndex);
		GameObject disco = Play.Find("SheepDisco");
		Assert.True(disco.active);
		Assert.False(Play.Find("SheepNormal").active);
		// The chosen model becomes the animator's root and gives its Hat to the player modifiers,
		// and its hat and jet parts start hidden.
		Assert.Same(disco, SheepAnimator.Instance.root);
		Assert.Same(disco.transform.Find("Hat").gameObject, PlayerModifiers.Instance.hatVisual);
		Assert.False(disco.transform.Find("Hat").gameObject.active);
		Assert.False(disco.transform.Find("Jet").gameObject.active);
		Assert.False(disco.transform.Find("JetFx").gameObject.active);
	}

	[Fact]
	public void CheatMenuGivesCashRocketAndCloudAndResetsTheSave()
	{
		Play.Start("Game");
		Play.Run("wait 0.1");
		Play.Lift();
		GameMaster gm = Play.Master;
		// These are immediate-mode buttons, clicked by their label through the host. Cheat OFF
		// shows the menu, then the gifts add 1000 coins, one rocket and one cloud jump.
		Play.Run("button Cheat OFF", "button Give Cash", "button Give Rkt", "button Give Jump");
		Assert.Equal(new[] { 1000, 1, 1 }, new[] { gm.BasicCoins, gm.RocketBooster, gm.JumpBooster });
		gm.BestDistance = 50;
		AchievementManager.Instance.SetProgressToAchievement("Trust the Cloud", 1);
		CharacterManager.Instance.ChangeCharacter(2);
		// Reset clears the coins, best distance, character and deeds, and shows the normal sheep
		// again.
		Play.Run("button Reset");
		Assert.Equal(new[] { 0, 0, 0 }, new[] { gm.BasicCoins, gm.BestDistance, CharacterManager.Instance.currentCharacterIndex });
		Assert.False(Play.Deed("Trust the Cloud").Earned);
		Assert.True(Play.Find("SheepNormal").active);
	}

	[Fact]
	public void NightsSurvivedLabelShowsTheCount()
	{
		Play.Start("Game");
		Play.Run("wait 0.1");
		Play.Master.NbApocSurvived = 3;
		Play.Run("open DeedsPanel");
		Assert.Equal("3", Play.Find("NightsSurvived").GetComponent<SpriteText>().Text);
	}

	[Fact]
	public void HelpersRotateBatchCollectAndHash()
	{
		// The standard MD5 of "abc", written as lowercase hex.
		Assert.Equal("900150983cd24fb0d6963f7d28e17f72", HighscoreTools.Md5Sum("abc"));
		Play.Start("Game");
		// At least one generation-2 collection must happen while the game runs for 0.6 s.
		int collections = GC.CollectionCount(2);
		Play.Run("wait 0.6");
		Assert.True(GC.CollectionCount(2) > collections);
		GameObject triangle = Play.Find("Invisible Triangle");
		Assert.Equal(3, triangle.GetComponent<MeshFilter>().mesh.vertices.Length);
		// The triangle shares the fix's material array itself, not a copy.
		Assert.Same(Play.Find("MeshBatchingFix").GetComponent<MeshBatchingFix>().badMats, triangle.GetComponent<MeshRenderer>().sharedMaterials);
		Assert.Equal(20000, triangle.GetComponent<MeshRenderer>().bounds.size.x);
		Vector3 tilt = ObjectPool.instance.GetObjectForType("SolidPlatform", Vector3.zero, true).transform.localEulerAngles;
		// A fresh platform is turned about y to 180, give or take 7 degrees. Its x angle is folded
		// into -180..180 first, so 358 becomes (358 + 180) % 360 - 180 = -2, which falls within
		// ±3.
		Assert.InRange(tilt.y, 173, 187);
		Assert.InRange((tilt.x + 180) % 360 - 180, -3, 3);
	}
}
