/*
 * The five scenes, in build order, as the engine's editor would hold them: each method makes the
 * objects the scripts look up, with their references and the values a scene gives. Art is a blank
 * placeholder: an empty material, clip or prefab.
 */
using System.Linq;
using UnityEngine;

/// <summary>
/// Builds each scene's objects through Host. Register names the five scene builders, and Persistent
/// makes the objects kept across scenes. Every other method is a helper that makes and wires one
/// kind of object.
/// </summary>
public static class Scenes
{
	public static void Register()
	{
		// A second call returns here, so the scenes are never added twice.
		if (Host.SceneCount > 0)
			return;
		Host.AddScene("SplashScreen", SplashScreen);
		// Both loading scenes share one builder. Each lambda captures its own next level name, so
		// LoadingScreen leads to TitleScreen and LoadingScreen1 leads to Game.
		Host.AddScene("LoadingScreen", () => Loading("TitleScreen"));
		Host.AddScene("TitleScreen", TitleScreen);
		Host.AddScene("LoadingScreen1", () => Loading("Game"));
		Host.AddScene("Game", Game);
	}

	// SaveManager, FacebookAPI and GameVersion live across scenes; the first scene that finds them
	// missing makes them.
	static void Persistent()
	{
		// GameVersion alone stands for all three, since they are made together on one object.
		// Every scene builder calls this first, so whichever scene loads first makes them.
		if (GameVersion.Instance)
			return;
		GameObject go = new GameObject("Persistent");
		go.AddComponent<SaveManager>();
		go.AddComponent<FacebookAPI>();
		go.AddComponent<GameVersion>();
	}

	/// <summary>
	/// With no parent the object is a scene root.
	/// </summary>
	static GameObject Make(string name, Transform parent = null)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		return go;
	}

	/// <summary>
	/// Unlike Make, this also hands the object to Host.Prefab. The pool entries and the effect and
	/// visual fields below take objects made this way.
	/// </summary>
	static GameObject Prefab(string name)
	{
		GameObject go = new GameObject(name);
		Host.Prefab(go);
		return go;
	}

	static SpriteText Text(string name, string text, Transform parent = null)
	{
		SpriteText sprite = Make(name, parent).AddComponent<SpriteText>();
		sprite.Text = text;
		return sprite;
	}

	/// <summary>
	/// Target and method may both be null; the upgrade minus buttons are built that way.
	/// </summary>
	static UIButton Button(string name, MonoBehaviour target, string method, Transform parent = null)
	{
		UIButton button = Make(name, parent).AddComponent<UIButton>();
		button.scriptWithMethodToInvoke = target;
		button.methodToInvoke = method;
		return button;
	}

	static AudioClip Clip(string name)
	{
		return new AudioClip { name = name };
	}

	// A popup root with its buttons, each "name:method" of PopupMethods.
	static PopupMethods MakePopup(string name, params string[] buttons)
	{
		// Each spec is split at its colon. "Yes:QuitConfirm" gives a child button named Yes that
		// calls QuitConfirm on this PopupMethods. A spec with no colon has no second part, and
		// indexing it throws.
		PopupMethods methods = Make(name).AddComponent<PopupMethods>();
		foreach (string button in buttons)
			Button(button.Split(':')[0], methods, button.Split(':')[1], methods.transform);
		return methods;
	}

	static void SplashScreen()
	{
		Persistent();
		SplashScreenManager splash = Make("SplashScreenManager").AddComponent<SplashScreenManager>();
		splash.firstSplashMat = new Material { name = "FirstSplash" };
		splash.secondSplashMat = new Material { name = "SecondSplash" };
		// The splash fades from opaque white to fully transparent white: only alpha changes, from
		// 1 to 0.
		splash.colorStart = new Color(1, 1, 1, 1);
		splash.colorEnd = new Color(1, 1, 1, 0);
	}

	static void Loading(string nextLevelName)
	{
		Persistent();
		LoadingScreen loading = Make("LoadingScreen").AddComponent<LoadingScreen>();
		loading.nextLevelName = nextLevelName;
		// The tip text starts empty.
		loading.tipText = Text("Tip", "");
	}

	static void TitleScreen()
	{
		Persistent();
		// The title screen gets its own ButtonMethods, as the game scene does, and with it its own
		// popup flag.
		Make("ButtonMethods").AddComponent<ButtonMethods>();
		MainScreenMaster master = Make("MainScreenMaster").AddComponent<MainScreenMaster>();
		// The skins are plain text objects, handed to the master as GameObjects.
		master.discoSheep = Text("DiscoSkin", "Disco sheep").gameObject;
		master.evilSheep = Text("EvilSkin", "Evil sheep").gameObject;
		master.robotSheep = Text("RobotSkin", "Robot sheep").gameObject;
		PopupMethods quit = MakePopup("QuitPopup", "Yes:QuitConfirm", "No:Cancel");
		// The quit popup carries both PopupMethods, for its Yes and No buttons, and Popup, whose
		// title and content texts are its children.
		Popup popup = quit.gameObject.AddComponent<Popup>();
		popup.titleText = Text("Title", "", quit.transform);
		popup.contentText = Text("Content", "", quit.transform);
		master.quitPopup = popup;
		Button("Play", master, "PlayButtonPressed");
		Button("Facebook", master, "FacebookButtonPressed");
	}

	/// <summary>
	/// This is the base every platform shares: a 6 by 1 by 4 trigger box. The trap platform uses
	/// only this, with no MaterialPlatform.
	/// </summary>
	static GameObject Platform(string name)
	{
		GameObject go = Prefab(name);
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = new Vector3(6, 1, 4);
		box.isTrigger = true;
		go.AddComponent<ObjectDestroy>();
		go.AddComponent<SetRandomRotation>();
		return go;
	}

	static GameObject Platform(string name, PlatformMaterials material, bool collapsing)
	{
		GameObject go = Platform(name);
		// The MaterialPlatform's animObject is the Animation on the same object.
		MaterialPlatform platform = go.AddComponent<MaterialPlatform>();
		platform.m_Material = material;
		platform.collapsing = collapsing;
		platform.increaseHeigthSpeed = 4;
		platform.animObject = go.AddComponent<Animation>();
		go.AddComponent<AudioSource>();
		return go;
	}

	/// <summary>
	/// The coin's value is set here. Every coin and bag shares the feedback object passed in.
	/// </summary>
	static GameObject Coin(string name, int value, GameObject feedback)
	{
		GameObject go = Prefab(name);
		go.AddComponent<SphereCollider>().isTrigger = true;
		Collectible coin = go.AddComponent<Collectible>();
		coin.coinValue = value;
		coin.feedbackObject = feedback;
		go.AddComponent<ObjectDestroy>();
		return go;
	}

	/// <summary>
	/// Each frequency array in Game holds one weight per prefab of the matching list, in the same
	/// order, and each array sums to 1. For example, day 0.7, 0.2 and 0.1 pair with solid,
	/// trampoline and collapsing, and night adds a fourth weight for the trap.
	/// </summary>
	static PlateformBundle Bundle(float startDistance, float ecartMin, float ecartMax, float[] day, float[] night)
	{
		return new PlateformBundle { startDistance = startDistance, ecartMin = ecartMin, ecartMax = ecartMax, Dayfrequencies = day, Nightfrequencies = night };
	}

	static UIButton CountButton(string name, MonoBehaviour target, string method)
	{
		UIButton button = Button(name, target, method);
		// The count text is a child named after the button, such as RocketButtonCount.
		button.spriteText = Text(name + "Count", "", button.transform);
		return button;
	}

	static GameObject Hud(string name, string text)
	{
		SpriteText sprite = Text(name, text);
		// Game reads this Animation back through the object's animation property for the jump and
		// trampoline bonus animations.
		sprite.gameObject.AddComponent<Animation>();
		return sprite.gameObject;
	}

	static void Game()
	{
		Persistent();
		Make("ButtonMethods").AddComponent<ButtonMethods>();

		CharacterManager characters = Make("CharacterManager").AddComponent<CharacterManager>();
		// These are the four sheeps from CharacterManager's own field list. Each gets a theme clip
		// and a death prefab named after it, such as NormalSheepDeath. This has to happen before
		// the game master reads deathPrefab by index below.
		foreach (CharacterSheep sheep in characters.sheeps)
		{
			sheep.themeSong = Clip(sheep.name + "Theme");
			sheep.deathPrefab = Prefab(sheep.name + "Death");
		}
		Make("AchievementManager").AddComponent<AchievementManager>();
		Make("GUIManager").AddComponent<GUIManager>().hudCamera = Make("HudCamera").AddComponent<Camera>();

		// The prefabs that the pool copies, with how many of each.
		GameObject jumpFx = Prefab("JumpFx");
		GameObject coinFx = Prefab("CoinFx");
		jumpFx.AddComponent<ObjectDestroy>();
		coinFx.AddComponent<ObjectDestroy>();
		// The trampoline differs from the solid platform only by its material. The collapsing
		// platform is solid with collapsing set.
		GameObject solid = Platform("SolidPlatform", PlatformMaterials.SOLID, false);
		GameObject trampoline = Platform("Trampoline", PlatformMaterials.REBONDISSANT, false);
		GameObject collapsing = Platform("CollapsingPlatform", PlatformMaterials.SOLID, true);
		GameObject trap = Platform("TrapPlatform");
		trap.AddComponent<Trap>();
		// A single coin is worth 1 and a bag 10.
		GameObject coin = Coin("Coin", 1, coinFx);
		GameObject bag = Coin("CoinBag", 10, coinFx);
		GameObject pattern = Prefab("CoinPattern");
		pattern.AddComponent<ObjectDestroy>();
		// The loop places three coins: i = -1, 0 and 1 give local x of -1.5, 0 and 1.5. Only the
		// middle coin is raised, to y = 1. These coins get no coinValue and are marked isPattern
		// instead.
		for (int i = -1; i <= 1; i++)
		{
			GameObject patternCoin = Make("PatternCoin", pattern.transform);
			patternCoin.transform.localPosition = new Vector3(i * 1.5f, i == 0 ? 1 : 0, 0);
			patternCoin.AddComponent<SphereCollider>().isTrigger = true;
			Collectible collectible = patternCoin.AddComponent<Collectible>();
			collectible.isPattern = true;
			collectible.feedbackObject = coinFx;
		}
		GameObject tree = Prefab("Tree");
		tree.AddComponent<LookAtCamera>();
		tree.AddComponent<ObjectDestroy>();
		ObjectPool pool = Make("Pools").AddComponent<ObjectPool>();
		// Each of the ten prefabs goes into the pool with a count of 10.
		pool.Entries = new[] { solid, trampoline, collapsing, trap, coin, bag, pattern, tree, jumpFx, coinFx }
			.Select(p => new ObjectPool.ObjectPoolEntry { Prefab = p, Count = 10 }).ToArray();

		DayNightManager dayNight = Make("DayNightManager").AddComponent<DayNightManager>();
		dayNight.dayTime = 30;
		dayNight.nightTime = 20;
		dayNight.partyPanel = new Material();
		dayNight.skyMaterial = new Material();
		dayNight.fireColumns = new Material();
		dayNight.collumnMaterials = new[] { new Material(), new Material() };
		// Each chained assignment gives all four tints one value: white by day, a dark red of 0.6,
		// 0.1, 0.1 by night.
		dayNight.partyPanelDay = dayNight.skyTintDay = dayNight.fireColumnsTintDay = dayNight.colTintDay = Color.white;
		dayNight.partyPanelNight = dayNight.skyTintNight = dayNight.fireColumnsTintNight = dayNight.colTintNight = new Color(0.6f, 0.1f, 0.1f, 1);
		dayNight.apocalypseParticles = Make("ApocalypseParticles").AddComponent<ParticleEmitter>();
		dayNight.normalParticles = Make("NormalParticles").AddComponent<ParticleEmitter>();
		dayNight.sunParent = Make("SunParent").transform;
		dayNight.sunFX = Make("Sun", dayNight.sunParent);
		dayNight.sunFX.AddComponent<Animation>();
		dayNight.airTrapGeneratorLow = Make("AirTrapLow").AddComponent<Animation>();
		dayNight.airTrapGeneratorHigh = Make("AirTrapHigh").AddComponent<Animation>();

		GameObject music = Make("MusicManager");
		music.AddComponent<AudioSource>();
		music.AddComponent<MusicManager>().musicApocalypse = new[] { Clip("NightTrack1"), Clip("NightTrack2") };

		GameObject spawn = Make("SpawnPoint");
		spawn.transform.position = new Vector3(0, 4, 0);

		// The player and, under it, the four sheep models and the coin collector.
		GameObject player = Make("Player");
		// Shows the player under the Player tag.
		player.tag = "Player";
		player.transform.position = spawn.transform.position;
		// The CharacterController goes on first because CharacterMotorC looks it up with
		// GetComponent in its Awake.
		CharacterController controller = player.AddComponent<CharacterController>();
		CharacterMotorC motor = player.AddComponent<CharacterMotorC>();
		Drag drag = player.AddComponent<Drag>();
		SheepController sheepController = player.AddComponent<SheepController>();
		sheepController.bouncingNormalForce = 14;
		sheepController.jumpFX = jumpFx;
		PlayerModifiers modifiers = player.AddComponent<PlayerModifiers>();
		modifiers.characterMotor = motor;
		modifiers.dragScript = drag;
		modifiers.sheepController = sheepController;
		RocketBoost rocket = player.AddComponent<RocketBoost>();
		rocket.dragScript = drag;
		rocket.characterMotor = motor;
		rocket.controller = controller;
		rocket.player = player;
		rocket.speed = 40;
		rocket.robotSpeed = 60;
		rocket.robotBoostTime = 4;
		EmergencyJump cloud = player.AddComponent<EmergencyJump>();
		cloud.characterMotor = motor;
		cloud.visual = Prefab("CloudVisual");
		// The models follow the order of CharacterManager.sheeps: normal, disco, evil, robot.
		// ChangeCharacter uses one index for both arrays. Each model has its own hat, cape, shoes,
		// jet and one jet effect as children.
		characters.sheepModels = new[] { "SheepNormal", "SheepDisco", "SheepEvil", "SheepRobot" }.Select(name =>
		{
			GameObject model = Make(name, player.transform);
			model.AddComponent<Animation>();
			SheepRef sheepRef = model.AddComponent<SheepRef>();
			sheepRef.hatVisualRef = Make("Hat", model.transform);
			sheepRef.capeVisualRef = Make("Cape", model.transform);
			sheepRef.shoesVisualRef = Make("Shoes", model.transform);
			sheepRef.jetVisualRef = Make("Jet", model.transform);
			sheepRef.jetFx = new[] { Make("JetFx", model.transform) };
			return model;
		}).ToArray();
		// PlayerModifiers starts with the normal sheep's visuals. ChangeCharacter later calls
		// InitVisual with the chosen index.
		SheepRef normal = characters.sheepModels[0].GetComponent<SheepRef>();
		modifiers.hatVisual = normal.hatVisualRef;
		modifiers.ShoesVisual = normal.shoesVisualRef;
		modifiers.CapeVisual = normal.capeVisualRef;
		// The magnet collider is a radius-1 trigger on a child tagged coinCollector.
		GameObject collector = Make("CoinCollector", player.transform);
		collector.tag = "coinCollector";
		modifiers.magnetCollider = collector.AddComponent<SphereCollider>();
		modifiers.magnetCollider.isTrigger = true;
		modifiers.magnetCollider.radius = 1;
		// The animator starts on the normal model; ChangeCharacter replaces its root with the
		// chosen one.
		Make("SheepAnimator").AddComponent<SheepAnimator>().root = characters.sheepModels[0];

		// The game master and, as its children, the generators.
		GameMaster gm = Make("_GameMaster").AddComponent<GameMaster>();
		gm.spawnpointRef = spawn;
		gm.playerPrefab = player;
		gm.jumpScript = cloud;
		gm.priceModifier = 1.2f;
		gm.deathFXNormal = characters.sheeps[0].deathPrefab;
		gm.deathFXDisco = characters.sheeps[1].deathPrefab;
		gm.deathFXEvil = characters.sheeps[2].deathPrefab;
		gm.deathFXRobot = characters.sheeps[3].deathPrefab;
		// The platform generator is a child of the game master. By night its prefabs gain the
		// trap. It starts at x = -6, runs to the right, and varies y between -1 and 1.
		ObjectGenerator platforms = Make("PlatformGenerator", gm.transform).AddComponent<ObjectGenerator>();
		platforms.dayPlatform.prefabs = new[] { solid, trampoline, collapsing };
		platforms.nightPlatform.prefabs = new[] { solid, trampoline, collapsing, trap };
		platforms.startPoint = new Vector3(-6, 0, 0);
		platforms.direction = Vector3.right;
		platforms.yMin = -1;
		platforms.yMax = 1;
		// The second bundle starts at 500 with wider gaps, 1 to 3 instead of 0.5 to 2. Every day
		// array and every night array still sums to 1.
		platforms.plateformBundles = new[] {
			Bundle(0, 0.5f, 2, new[] { 0.7f, 0.2f, 0.1f }, new[] { 0.5f, 0.2f, 0.1f, 0.2f }),
			Bundle(500, 1, 3, new[] { 0.5f, 0.3f, 0.2f }, new[] { 0.4f, 0.2f, 0.1f, 0.3f })
		};
		ObjectGenerator coins = Make("CoinGenerator", gm.transform).AddComponent<ObjectGenerator>();
		// Day and night share one array, so coins come from the same three prefabs at any time.
		// The single bundle's three weights follow its order.
		coins.dayPlatform.prefabs = coins.nightPlatform.prefabs = new[] { coin, pattern, bag };
		coins.platformCount = 8;
		coins.startPoint = new Vector3(4, 3, 0);
		coins.direction = Vector3.right;
		coins.yMax = 3;
		coins.plateformBundles = new[] { Bundle(0, 3, 8, new[] { 0.6f, 0.3f, 0.1f }, new[] { 0.6f, 0.3f, 0.1f }) };
		EnvironmentGenerator props = Make("PropGenerator", gm.transform).AddComponent<EnvironmentGenerator>();
		// One entry spawns trees to the side, up to 8 of them, with x offsets between 8 and 20.
		// Its end distance of 1000000 keeps it going for the whole run.
		props.spawnableObjects = new[] { new SpawnableObject { endDistance = 1000000, SpawnPosition = new Vector3(-20, -3, 15), objectPrefabs = new[] { tree }, maximumObjectToSpawn = 8, offsetMinX = 8, offsetMaxX = 20, offsetMaxY = 2 } };

		PowerUpsCooldown cooldown = Make("PowerUpsCooldown").AddComponent<PowerUpsCooldown>();
		cooldown.rocketBoost = rocket;
		cooldown.emergencyJump = cloud;
		GameObject cameraObject = Make("MainCamera");
		// Tags the camera MainCamera.
		cameraObject.tag = "MainCamera";
		gm.cameraRef = cameraObject.AddComponent<Camera>();
		gm.cameraFollow = cameraObject.AddComponent<CameraFollow>();
		// The camera follows the player. Its three position fields set the start offset, the
		// running offset and the offset at the farthest zoom.
		gm.cameraFollow.mTarget = player;
		gm.cameraFollow.m_CameraPositionStart = new Vector3(-10, 6, -25);
		gm.cameraFollow.m_CameraPosition = new Vector3(6, 3, -20);
		gm.cameraFollow.m_CameraPositionMax = new Vector3(6, 30, -60);
		gm.cameraFollow.m_SpeedZoomCamStart = 15;
		Make("Sky").AddComponent<XTranslate>().m_target = player;

		// The HUD.
		gm.collectibleTextMesh = Text("CoinsText", "");
		gm.coinAnim = gm.collectibleTextMesh.gameObject.AddComponent<Animation>();
		gm.currentDistanceMesh = Text("DistanceText", "");
		gm.bestDistanceMesh = Text("BestDistanceText", "");
		gm.newHighScoreMesh = Text("NewHighscore", "New highscore!").gameObject;
		// With a renderer present, the show command lists this text only while the renderer is
		// enabled.
		gm.newHighScoreMesh.AddComponent<MeshRenderer>();
		gm.pauseText = Hud("UpgradePrompt", "Upgrade available!");
		gm.tutoMove = Text("TutoMove", "Drag the world to move the sheep").gameObject;
		gm.tutoUpgrade = Text("TutoUpgrade", "Spend your coins on an upgrade").gameObject;
		sheepController.jumpBonusObject = Hud("JumpBonus", "");
		sheepController.jumpBonusText = sheepController.jumpBonusObject.GetComponent<SpriteText>();
		gm.jumbBonusAnim = sheepController.jumpBonusObject.animation;
		sheepController.trampoBonusObject = Hud("TrampoBonus", "");
		sheepController.trampoBonusText = sheepController.trampoBonusObject.GetComponent<SpriteText>();
		gm.trampoBonusAnim = sheepController.trampoBonusObject.animation;
		// The rocket button and the cloud button each call Activate on their own script. Their
		// count texts also go to the game master.
		rocket.rocketbutton = CountButton("RocketButton", rocket, "Activate");
		gm.rocketButtonText = rocket.rocketbutton.spriteText;
		cloud.emergencyButton = CountButton("CloudButton", cloud, "Activate");
		gm.jumpButtonText = cloud.emergencyButton.spriteText;
		Button("FacebookButton", gm, "FacebookButtonPressed");
		UIButton fullVersion = Button("FullVersionButton", gm, "ShowBuyPopup");

		// The upgrades: four bars of ten levels, their buttons and the unlock buttons of the lite
		// version.
		UpgradeManager upgrades = Make("UpgradeManager").AddComponent<UpgradeManager>();
		// The bars come in the order hat, shoes, magnet, cape, which matches bars[0] to bars[3]
		// below. Each bar has ten children, UpgradeLevel1 to UpgradeLevel10.
		Transform[] bars = new[] { "Hat", "Shoes", "Magnet", "Cape" }.Select(item =>
		{
			Transform bar = Make(item + "Bar").transform;
			for (int i = 1; i <= 10; i++)
				Make("UpgradeLevel" + i, bar).AddComponent<PackedSprite>();
			return bar;
		}).ToArray();
		upgrades.mHat = bars[0];
		upgrades.mShoes = bars[1];
		upgrades.mMagnet = bars[2];
		upgrades.mCape = bars[3];
		upgrades.hatPlus = Button("HatPlus", upgrades, "HatPlusButton");
		upgrades.shoesPlus = Button("ShoesPlus", upgrades, "ShoesPlusButton");
		upgrades.magnetPlus = Button("MagnetPlus", upgrades, "MagnetPlusButton");
		upgrades.capePlus = Button("CapePlus", upgrades, "CapePlusButton");
		upgrades.hatMinus = Button("HatMinus", null, null);
		upgrades.shoesMinus = Button("ShoesMinus", null, null);
		upgrades.magnetMinus = Button("MagnetMinus", null, null);
		upgrades.capeMinus = Button("CapeMinus", null, null);
		upgrades.hatUnlockBtn = Button("HatUnlock", gm, "ShowBuyPopup").gameObject;
		upgrades.shoesUnlockBtn = Button("ShoesUnlock", gm, "ShowBuyPopup").gameObject;
		upgrades.magnetUnlockBtn = Button("MagnetUnlock", gm, "ShowBuyPopup").gameObject;
		upgrades.capeUnlockBtn = Button("CapeUnlock", gm, "ShowBuyPopup").gameObject;
		upgrades.txtUpgradePointuses = Text("UpgradePointsText", "");
		upgrades.txtNexUpgradePoint = Text("NextPointPrice", "");

		// The panels and the services behind them.
		Make("CharacterPanel").AddComponent<CharacterPanel>();
		LeaderboardPanel leaderboard = Make("LeaderboardPanel").AddComponent<LeaderboardPanel>();
		leaderboard.highScore = Make("HighScoreService").AddComponent<iXHighScoreBinding>();
		CheatManager cheats = Make("CheatManager").AddComponent<CheatManager>();
		cheats.characterMotor = motor;
		cheats.controller = controller;
		cheats.debugText = Make("DebugText").AddComponent<TextMesh>();
		AdButton ad = Make("AdButton").AddComponent<AdButton>();
		ad.androidAdress = "https://ads.example/offer";
		ad.iOSAdress = "https://ads.example/ios-offer";
		// A UIButton on the ad's own object calls the ad's CallURL.
		ad.gameObject.AddComponent<UIButton>().scriptWithMethodToInvoke = ad;
		ad.GetComponent<UIButton>().methodToInvoke = "CallURL";
		Make("MeshBatchingFix").AddComponent<MeshBatchingFix>().badMats = new[] { new Material() };
		// This component is added by its type name rather than by a generic type.
		Make("GarbageCollectManager").AddComponent("GarbageCollectManager");

		GameObject highscores = Make("HighscoreScreen");
		highscores.AddComponent<HighScoreDisplay>();
		GameObject deeds = Make("DeedsPanel");
		AchievementPanel deedsPanel = deeds.AddComponent<AchievementPanel>();
		deedsPanel.uiScrollList = Make("DeedsList", deeds.transform).AddComponent<UIScrollList>();
		// The objective item prefab gets four children: description, title and collectible texts,
		// and a check box.
		deedsPanel.ObjectiveItem = Prefab("ObjectiveItem");
		Text("Description", "", deedsPanel.ObjectiveItem.transform);
		Text("Title", "", deedsPanel.ObjectiveItem.transform);
		Text("CollectibleText", "", deedsPanel.ObjectiveItem.transform);
		Make("CheckBox", deedsPanel.ObjectiveItem.transform).AddComponent<PackedSprite>();
		Button("UpdateDeeds", deedsPanel, "UpdateAchievements", deeds.transform);
		Text("NightsSurvived", "", deeds.transform).gameObject.AddComponent<ApocalypseStat>();

		// The popups, hidden as the panels and the unlock buttons until a button shows them.
		PopupMethods menu = MakePopup("MenuPopup", "MenuConfirm:MenuConfirm", "Cancel:Cancel");
		PopupMethods buy = MakePopup("BuyPopup", "BuyFullVersion:CallURL", "Cancel:Cancel");
		buy.androidAdress = "https://store.example/full-version";
		buy.iOSAdress = "https://store.example/ios-full-version";
		gm.buyPopup = buy.gameObject;
		// BuyFullVersion is found by the child name MakePopup gave it. Renaming that spec would
		// make Find return null and throw here.
		gm.objectToDestroyIfPurchased = new[] { buy.transform.Find("BuyFullVersion").gameObject, fullVersion.gameObject, ad.gameObject };
		PopupMethods name = MakePopup("NamePopup", "OK:NameConfirm", "Cancel:Cancel");
		name.isPopupName = true;
		// The OK button is likewise found by its child name.
		name.OKButton = name.transform.Find("OK").GetComponent<UIButton>();
		name.nameText = Text("NameField", "Type Here", name.transform);
		// Tapping the name field calls RemoveText on the popup.
		name.nameText.gameObject.AddComponent<UIButton>().scriptWithMethodToInvoke = name;
		name.nameText.GetComponent<UIButton>().methodToInvoke = "RemoveText";
		name.leaderboardPanel = leaderboard;
		PopupMethods disco = MakePopup("DiscoPopup", "DiscoConfirm:DiscoConfirm", "Cancel:Cancel");
		PopupMethods evil = MakePopup("EvilPopup", "EvilConfirm:EvilConfirm", "Cancel:Cancel");
		PopupMethods robot = MakePopup("RobotPopup", "RobotConfirm:RobotConfirm", "Cancel:Cancel");
		// Hiding runs last, after every child exists, so the children hide too. The tap command
		// looks only at active objects, so these buttons can't be tapped until open or a button
		// shows their root.
		foreach (GameObject hidden in new[] { upgrades.hatUnlockBtn, upgrades.shoesUnlockBtn, upgrades.magnetUnlockBtn, upgrades.capeUnlockBtn, highscores, deeds, menu.gameObject, buy.gameObject, name.gameObject, disco.gameObject, evil.gameObject, robot.gameObject })
			hidden.SetActiveRecursively(false);
	}
}
