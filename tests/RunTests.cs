/*
 * Drives runs of the game frame by frame and checks their rules: distance and records, falls and
 * traps, generation ahead, bounces, coins, day and night, music, camera, upgrades, boosters,
 * gravity and drag. Each test starts a fresh run with Play.Start, moves time on with Play.Run
 * commands and reads the results from the singletons and scene objects. Land and Play.Place put a
 * pool object at the sheep or at the coin collector for one frame to cause a single contact.
 * Play.Lift keeps the sheep out of reach, so only the placed object touches it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RunTests
{
	// Puts a platform of the pool where the sheep is, for the frame of the bounce.
	static GameObject Land(string platform)
	{
		GameObject go = Play.Place(platform, Play.Player.position);
		// Hands the platform back to the pool after its one frame, while the caller still gets it
		// to inspect.
		ObjectPool.instance.PoolObject(go);
		return go;
	}

	[Fact]
	public void RunMeasuresDistanceAndRecordsAndShowsThemAndThePrompts()
	{
		Play.Start("Game");
		// A drag of the finger to the left, -600, sends the sheep to the right.
		Play.Run("wait 1", "drag -600", "wait 0.5");
		GameMaster gm = Play.Master;
		Assert.True(gm.CurrentDistance >= 15);
		Assert.True(gm.BestHeight > 0);
		// A first run's distance is also its best, so the new-highscore sign shows.
		Assert.Equal(gm.CurrentDistance, gm.BestDistance);
		Assert.Equal(gm.CurrentDistance + " Meters", Play.Find("DistanceText").GetComponent<SpriteText>().Text);
		Assert.True(Play.Find("NewHighscore").renderer.enabled);
		gm.ResetGame();
		Play.Run("wait 0.1");
		Assert.False(Play.Find("NewHighscore").renderer.enabled);
		Assert.False(Play.Find("TutoMove").active);
		Play.Lift();
		gm.BasicCoins = 0;
		Play.Run("wait 0.1");
		// With no coins the upgrade prompt stays off. 100 coins, the price of the first point in
		// the upgrade test, turn the prompt and its tutorial on.
		Assert.False(Play.Find("UpgradePrompt").active);
		gm.BasicCoins = 100;
		Play.Run("wait 0.1");
		Assert.Equal("x " + gm.BasicCoins, Play.Find("CoinsText").GetComponent<SpriteText>().Text);
		Assert.True(Play.Find("UpgradePrompt").active);
		Assert.True(Play.Find("TutoUpgrade").active);
	}

	[Fact]
	public void FallResetsAtOnceAndATrapKillsThenResetsTwoSecondsLater()
	{
		Play.Start("Game");
		Play.Run("wait 1");
		GameMaster gm = Play.Master;
		// At y -6 the sheep has fallen: within a frame it is put back at x 0, and the platforms
		// are made again near the start.
		Play.Player.position = new Vector3(50, -6, 0);
		Play.Run("wait 0.05");
		Assert.Equal(0, Play.Player.position.x);
		Assert.InRange(Play.Find("PlatformGenerator").GetComponentsInChildren<ObjectDestroy>().Min(p => p.transform.position.x), 0, 8);
		Assert.False(gm.GameStart);
		Play.Run("wait 0.8");
		Assert.True(gm.GameStart);
		// At y 60 only the trap touches the sheep, so it dies, its model is hidden and a death
		// object appears.
		Play.Player.position = new Vector3(0, 60, 0);
		Play.Place("TrapPlatform", Play.Player.position);
		Assert.NotNull(Play.Find("NormalSheepDeath(Clone)"));
		Assert.False(Play.Find("SheepNormal").active);
		Assert.False(gm.GameStart);
		// While the sheep is dead a fall does nothing, so x stays 50.
		Play.Player.position = new Vector3(50, -6, 0);
		Play.Run("wait 0.05");
		Assert.Equal(50, Play.Player.position.x);
		// Two seconds later the run resets: the sheep is back at the origin, the sun is back at x
		// 1000 and the model shows again.
		Play.Run("wait 2");
		Assert.Equal(new[] { 0f, 0f }, new[] { Play.Player.position.x, Play.Player.position.z });
		Assert.Equal(1000, DayNightManager.Instance.sunParent.position.x);
		Assert.True(Play.Find("SheepNormal").active);
		Assert.False(gm.GameStart);
		Play.Run("wait 0.8");
		Assert.True(gm.GameStart);
	}

	[Fact]
	public void PlatformsAreMadeAheadByBundleAndThoseLeftBehindGoBackToThePool()
	{
		Play.Start("Game");
		Play.Run("wait 0.5");
		Transform generator = Play.Find("PlatformGenerator").transform;
		ObjectDestroy[] platforms = generator.GetComponentsInChildren<ObjectDestroy>();
		// By day, ten platforms of the three safe kinds are made ahead, 6.5 to 8 apart.
		Assert.Equal(10, platforms.Length);
		Assert.All(platforms, p => Assert.Contains(p.name, new[] { "SolidPlatform", "Trampoline", "CollapsingPlatform" }));
		for (int i = 1; i < platforms.Length; i++)
			Assert.InRange(platforms[i].transform.position.x - platforms[i - 1].transform.position.x, 6.5f, 8);
		// At night, with the sheep 600 ahead, the ten platforms now made all lie past 570. They
		// include a trap and are 7 to 9 apart.
		DayNightManager.Instance.isDay = false;
		Play.Lift();
		Play.Player.position = new Vector3(600, 100, 0);
		Play.Run("wait 2");
		platforms = generator.GetComponentsInChildren<ObjectDestroy>();
		Assert.Equal(10, platforms.Length);
		Assert.All(platforms, p => Assert.True(p.transform.position.x > 570));
		Assert.Contains(platforms, p => p.name == "TrapPlatform");
		for (int i = 1; i < platforms.Length; i++)
			Assert.InRange(platforms[i].transform.position.x - platforms[i - 1].transform.position.x, 7, 9);
	}

	[Fact]
	public void BackgroundPropsAreSpreadAhead()
	{
		Play.Start("Game");
		Play.Run("wait 0.5");
		LookAtCamera[] props = Play.Find("PropGenerator").GetComponentsInChildren<LookAtCamera>();
		Assert.Equal(8, props.Length);
		for (int i = 1; i < props.Length; i++)
			Assert.InRange(props[i].transform.position.x - props[i - 1].transform.position.x, 8, 20);
	}

	[Fact]
	public void BouncesRiseOnTrampolinesAndPayTheirBonuses()
	{
		Play.Start("Game");
		Play.Player.position = new Vector3(0, 100, 0);
		Play.Run("wait 0.1");
		GameMaster gm = Play.Master;
		Land("SolidPlatform");
		// A solid platform bounces the sheep at 14. Each trampoline in a row adds 4 up to 26, so
		// the fourth stays at 26.
		Assert.Equal(14, Play.Movement.velocity.y);
		int coins = gm.BasicCoins;
		foreach (float height in new[] { 18, 22, 26, 26 })
		{
			Land("Trampoline");
			Assert.Equal(height, Play.Movement.velocity.y);
		}
		Assert.True(Play.Deed("Me Jumpsta").Earned);
		Land("SolidPlatform");
		// Counted from the coins held before the trampolines, the bounces up to here pay 130 in
		// all.
		Assert.Equal(coins + 100 + 30, gm.BasicCoins);
		// Moving 400 to the right in the air makes the next landing end a jump of 400, which pays
		// 16 + 100.
		Play.Player.position += new Vector3(400, 0, 0);
		Play.Run("wait 0.05");
		coins = gm.BasicCoins;
		Land("SolidPlatform");
		Assert.Equal(400, gm.LongestJump);
		Assert.Equal(coins + 16 + 100, gm.BasicCoins);
		Assert.True(Play.Deed("Not bad!").Earned);
		GameObject collapsing = Land("CollapsingPlatform");
		Assert.False(collapsing.collider.enabled);
		Assert.True(collapsing.animation["Collapsing"].enabled);
	}

	[Fact]
	public void CoinsPayTheirValueDoubledAtNightAndFourfoldForTheEvilSheep()
	{
		Play.Start("Game");
		Play.Run("wait 0.5");
		Play.Lift();
		GameMaster gm = Play.Master;
		Vector3 collector = Play.Find("CoinCollector").transform.position;
		int coins = gm.BasicCoins;
		// A coin gives 1 by day and 2 at night, making coins + 3. With the evil sheep at night a
		// bag gives 40, making coins + 43.
		Play.Place("Coin", collector);
		Assert.Equal(coins + 1, gm.BasicCoins);
		DayNightManager.Instance.isDay = false;
		Play.Place("Coin", collector);
		Assert.Equal(coins + 3, gm.BasicCoins);
		CharacterManager.Instance.ChangeCharacter(2);
		Play.Place("CoinBag", collector);
		Assert.Equal(coins + 43, gm.BasicCoins);
		Assert.Equal(1, Play.Deed("Bag Grabber").currentProgress);
		// Worth it counts every coin taken: 1 + 2 + 40 = 43.
		Assert.Equal(43, Play.Deed("Worth it").currentProgress);
		GameObject pattern = Play.Place("CoinPattern", collector - new Vector3(0, 1, 0));
		Collectible[] hidden = pattern.GetComponentsInChildren<Collectible>();
		Assert.Equal(2, hidden.Length);
		Assert.Equal(3, pattern.transform.childCount);
	}

	[Fact]
	public void NightComesOnlyWhileTheSheepMovesRightAndEachSurvivedNightCounts()
	{
		Play.Start("Game");
		Play.Run("wait 0.5");
		Play.Lift();
		DayNightManager dayNight = DayNightManager.Instance;
		// Standing still for 31 s keeps it day. Moving right at 5, night falls within 31.2 s, with
		// the night track, the night tint and the apocalypse particles.
		Play.Run("wait 31");
		Assert.True(dayNight.isDay);
		Play.Movement.velocity.x = 5;
		Play.Run("wait 31.2");
		Assert.False(dayNight.isDay);
		Assert.StartsWith("NightTrack", MusicManager.Instance.tempClip.name);
		Assert.Equal(dayNight.skyTintNight, dayNight.skyMaterial.color);
		Assert.True(dayNight.apocalypseParticles.gameObject.active);
		Assert.False(dayNight.normalParticles.gameObject.active);
		Play.Movement.velocity.x = 5;
		// 21 s more of moving right ends the night, counts it as survived and brings back the day
		// tint.
		Play.Run("wait 21");
		Assert.True(dayNight.isDay);
		Assert.Equal(1, Play.Master.NbApocSurvived);
		Assert.Equal(dayNight.skyTintDay, dayNight.skyMaterial.color);
	}

	[Fact]
	public void MusicFadesOutSwapsToNightOrTheSheepsThemeAndFadesBackIn()
	{
		Play.Start("Game");
		AudioSource source = MusicManager.Instance.audio;
		Play.Run("wait 4");
		Assert.Equal("NormalSheepTheme", source.clip.name);
		Assert.Equal(0.5f, source.volume);
		// ChangeMusic fades out first: 1 s in, the volume is between 0.1 and 0.4 with the clip
		// unchanged. 4 s later the night track plays at 0.5.
		DayNightManager.Instance.ChangeMusic();
		Play.Run("wait 1");
		Assert.InRange(source.volume, 0.1f, 0.4f);
		Assert.Equal("NormalSheepTheme", source.clip.name);
		Play.Run("wait 4");
		Assert.StartsWith("NightTrack", source.clip.name);
		Assert.Equal(0.5f, source.volume);
		// With character 1 chosen, a reset brings in the disco theme within 3 s.
		CharacterManager.Instance.currentCharacterIndex = 1;
		Play.Master.ResetGame();
		Play.Run("wait 3");
		Assert.Equal("DiscoSheepTheme", source.clip.name);
	}

	[Fact]
	public void CameraStartsAtItsViewThenFollowsAndZoomsOutWithHeight()
	{
		Play.Start("Game");
		Transform camera = Play.Find("MainCamera").transform;
		Play.Run("wait 0.05");
		// ToString rounds each part to one decimal, so the start view is compared without float
		// noise.
		Assert.Equal(new Vector3(-10, 6, -25).ToString(), camera.position.ToString());
		Play.Run("wait 3");
		Assert.InRange(camera.position.x - Play.Player.position.x, 4, 8);
		Play.Lift();
		Play.Player.position = new Vector3(Play.Player.position.x, 25, 0);
		Play.Run("wait 3");
		// At height 25 the camera pulls back to z -33..-30 and rises to y 10..12.
		Assert.InRange(camera.position.z, -33, -30);
		Assert.InRange(camera.position.y, 10, 12);
		camera.rotation = Quaternion.Euler(10, 30, 0);
		Play.Run("wait 0.05");
		Quaternion facing = Play.Find("PropGenerator").GetComponentsInChildren<LookAtCamera>()[0].transform.rotation;
		// A prop takes the camera's own rotation, compared part by part within 1e-4.
		Assert.Equal(new[] { camera.rotation.x, camera.rotation.y, camera.rotation.z, camera.rotation.w }, new[] { facing.x, facing.y, facing.z, facing.w }, (a, b) => Mathf.Abs(a - b) < 1e-4f);
		Assert.Equal(Play.Player.position.x, Play.Find("Sky").transform.position.x);
	}

	[Fact]
	public void UpgradePointsCostMoreEachAndSetTheStatsOneAnItemInTheLiteVersion()
	{
		Play.Start("Game");
		Play.Run("wait 0.5");
		Play.Lift();
		GameMaster gm = Play.Master;
		gm.BasicCoins = 1000;
		// The prices expected here are 100 for the first point, then 120, 144 and 173. Each is the
		// last times 1.2, rounded: 144 × 1.2 = 172.8 gives 173.
		Play.Run("wait 0.05", "tap HatPlus");
		Assert.Equal(900, gm.BasicCoins);
		Assert.Equal("120$", Play.Find("NextPointPrice").GetComponent<SpriteText>().Text);
		Assert.Equal("1", Play.Find("UpgradePointsText").GetComponent<SpriteText>().Text);
		Assert.Equal(27, Play.Movement.maxFallSpeed);
		Play.Run("tap HatPlus", "tap ShoesPlus", "tap MagnetPlus", "tap CapePlus");
		Assert.Equal(1000 - 100 - 120 - 144 - 173, gm.BasicCoins);
		Assert.Equal(new[] { 1, 1, 1, 1 }, new[] { gm.HatPoint, gm.ShoesPoint, gm.MagnetPoint, gm.CapePoint });
		// One point each sets the bounce force to 16, the magnet radius to 2.1 and the drag
		// deceleration to 1.3.
		Assert.Equal(16, SheepController.Instance.bouncingNormalForce);
		Assert.Equal(2.1f, PlayerModifiers.Instance.magnetCollider.radius);
		Assert.Equal(1.3f, PlayerModifiers.Instance.dragScript.deceleration);
		// With every stat at one point, the price shows xx, the hat button is disabled and
		// HatUnlock shows.
		Assert.Equal("xx", Play.Find("NextPointPrice").GetComponent<SpriteText>().Text);
		Assert.Equal(UIButton.CONTROL_STATE.DISABLED, Play.Find("HatPlus").GetComponent<UIButton>().controlState);
		Assert.True(Play.Find("HatUnlock").active);
	}

	[Fact]
	public void RocketFliesWithoutGravityThroughTrapsThenRestores()
	{
		Play.Start("Game");
		Play.Run("wait 0.5");
		Play.Lift();
		// Gravity is set to 20 so its return after the flight can be seen.
		Play.Movement.gravity = 20;
		GameMaster gm = Play.Master;
		gm.RocketBooster = 1;
		Play.Run("wait 0.05", "tap RocketButton", "wait 0.05");
		Assert.Equal(0, gm.RocketBooster);
		Assert.Equal(0, Play.Movement.gravity);
		Assert.Equal(UIButton.CONTROL_STATE.DISABLED, Play.Find("RocketButton").GetComponent<UIButton>().controlState);
		Play.Run("wait 0.7");
		// Mid-flight the sheep is on layer 11 at speed 40, with drag off and the jet shown, and a
		// trap does not stop the run.
		Assert.Equal(11, Play.Player.gameObject.layer);
		Assert.Equal(40, Play.Movement.velocity.x);
		Assert.False(PlayerModifiers.Instance.dragScript.enabled);
		Assert.True(Play.Find("Jet").active);
		Play.Place("TrapPlatform", Play.Player.position);
		Assert.True(gm.GameStart);
		Play.Run("wait 3");
		// Within 3.75 s of the tap the flight has ended, and the layer, gravity and drag are back.
		Assert.Equal(0, Play.Player.gameObject.layer);
		Assert.Equal(20, Play.Movement.gravity);
		Assert.True(PlayerModifiers.Instance.dragScript.enabled);
		CharacterManager.Instance.ChangeCharacter(3);
		gm.RocketBooster = 1;
		Play.Run("wait 2", "tap RocketButton", "wait 0.7");
		// Sheep 3 flies at 60 and for longer: it is still on layer 11 at 4.25 s after the tap and
		// back on 0 by 4.85 s.
		Assert.Equal(60, Play.Movement.velocity.x);
		Play.Run("wait 3.5");
		Assert.Equal(11, Play.Player.gameObject.layer);
		Play.Run("wait 0.6");
		Assert.Equal(0, Play.Player.gameObject.layer);
	}

	[Fact]
	public void CloudJumpsOnTapAndByItselfWhenTheSheepFallsLow()
	{
		// The saved character is set before the scene loads, so the run starts with sheep 1.
		Play.Start("Game", () => PreviewLabs.PlayerPrefs.SetInt("CurrentCharacter", 1));
		Play.Run("wait 0.5");
		Play.Lift();
		Play.Movement.gravity = 20;
		GameMaster gm = Play.Master;
		gm.JumpBooster = 3;
		// A tap spends one jump, sets the upward speed to 20, shows the cloud and counts toward
		// Good guy Cloud.
		Play.Run("wait 0.05", "tap CloudButton");
		Assert.Equal(2, gm.JumpBooster);
		Assert.Equal(20, Play.Movement.velocity.y);
		Assert.NotNull(Play.Find("CloudVisual(Clone)"));
		Assert.Equal(1, Play.Deed("Good guy Cloud").currentProgress);
		Play.Run("wait 0.05");
		UIButton cloud = Play.Find("CloudButton").GetComponent<UIButton>();
		Assert.Equal(UIButton.CONTROL_STATE.DISABLED, cloud.controlState);
		Play.Run("wait 5.2");
		// At y -1 the cloud jumps by itself: a jump is spent, Trust the Cloud is earned and the
		// run goes on.
		Play.Player.position = new Vector3(0, -1, 0);
		Play.Run("wait 0.05");
		Assert.Equal(1, gm.JumpBooster);
		Assert.True(Play.Deed("Trust the Cloud").Earned);
		Assert.True(gm.GameStart);
		// The button is still disabled 3.4 s later and enabled 0.2 s after that.
		Play.Run("wait 3.4");
		Assert.Equal(UIButton.CONTROL_STATE.DISABLED, cloud.controlState);
		Play.Run("wait 0.2");
		Assert.Equal(UIButton.CONTROL_STATE.NORMAL, cloud.controlState);
	}

	[Fact]
	public void MotorPullsTheSheepDownByGravityToTheFallCap()
	{
		Play.Start("Game");
		Play.Run("wait 0.5");
		Play.Player.position = new Vector3(0, 1000, 0);
		Play.Movement.velocity = Vector3.zero;
		Play.Run("wait 0.05");
		// Reaching -1 from rest in 0.05 s means a pull of 20 per second per second.
		Assert.Equal(-1, Play.Movement.velocity.y, 3);
		Play.Run("wait 2");
		// Two seconds later the fall speed is held at the cap of 30.
		Assert.Equal(-30, Play.Movement.velocity.y);
	}

	[Fact]
	public void DragMovesTheSheepAgainstTheFingerAndDiesOffOnceReleased()
	{
		Play.Start("Game");
		Play.Run("wait 0.5");
		Play.Lift();
		Play.Run("drag -450");
		// The drag gives 30 to the right, which dies off by a factor of 1.35 per second. After the
		// first 1/60 s frame it is 30 / 1.35^(1/60), and after 61 frames 30 / 1.35^(61/60).
		Assert.Equal(30 / Mathf.Pow(1.35f, 1 / 60f), Play.Movement.velocity.x, 2);
		Play.Run("wait 1");
		Assert.Equal(30 / Mathf.Pow(1.35f, 61 / 60f), Play.Movement.velocity.x, 2);
		Play.Master.GameStart = false;
		Play.Run("drag -450");
		// With the run stopped, the same drag gives less than 22.
		Assert.True(Play.Movement.velocity.x < 22);
	}
}
