// The game's scene, built in code as the engine would load it, with placeholders for the art.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Creates every object and component the game expects and sets their references by hand. The
/// public fields give the host direct handles to the main components.
/// </summary>
public class Scene
{
	public GameManager gameManager;
	public SaveLoad saveLoad;
	public Menu menu;
	public LevelManager levelManager;
	public Ball ball;
	public TutorialBall tutorialBall;
	public BallMenu menuBall;
	public CameraFollow cameraFollow;
	public Grayscale grayscale;
	public MovingHoop movingHoop;
	public ShopMenu shop;
	public SelectionScreen selectionScreen;
	/// <summary>
	/// Filled by ShopItems, four items each, in shop order.
	/// </summary>
	public ScaleTowardsMiddle[] hoopItems = new ScaleTowardsMiddle[4];
	public ScaleTowardsMiddle[] ballItems = new ScaleTowardsMiddle[4];
	public GameOver gameOver;
	public HighScoreLetters highScoreLetters;
	public LevelComplete levelComplete;
	public LeaderBoard leaderBoard;
	public UnlockLevel unlockLevel;
	public GPGManager gpg;
	public DialogueBox dialogueBox;

	/// <summary>
	/// Everything is built and wired before Host.Begin and the first Host.Frame at the end.
	/// Components therefore find their references already set.
	/// </summary>
	public Scene(string saveFolder)
	{
		Host.Reset();
		// SaveLoad builds its save.xml path from this folder.
		Application.persistentDataPath = saveFolder;

		gameManager = Obj("GameManager").AddComponent<GameManager>();
		var gm = gameManager;
		gm.aud = gm.gameObject.AddComponent<AudioSource>();
		gm.aud2 = gm.gameObject.AddComponent<AudioSource>();
		gm.stadiumCheer = new AudioClip();
		gm.ambientBirds = new AudioClip();
		gm.unlockLevelSound = new AudioClip();
		saveLoad = Obj("SaveLoad").AddComponent<SaveLoad>();
		// SaveLoad's Awake sizes hoopUnlocks and ballUnlocks from these counts. Four matches the
		// four hoop styles, ball skins and shop items of each kind built below.
		saveLoad.hoopCount = saveLoad.ballCount = 4;
		saveLoad.restores = 3;
		levelManager = Obj("LevelManager").AddComponent<LevelManager>();
		var lm = levelManager;
		lm.gameObject.AddComponent<AudioSource>();
		lm.fanFare = new AudioClip();
		gm.levelScript = lm;

		// Prefabs: active templates under one inactive parent.
		var prefabs = Obj("Prefabs", null, false);
		gm.gem = Obj("Gem", prefabs, true, "Gem");
		gm.gem.AddComponent<SphereCollider>().isTrigger = true;
		gm.gem.AddComponent<Animator>();
		lm.balloon = Obj("Balloon", prefabs);
		lm.balloon.AddComponent<Balloon>().moveSpeed = 0.01f;
		Obj("BalloonTrigger", lm.balloon, true, "Balloon").AddComponent<SphereCollider>().isTrigger = true;
		// Prop gives each prop a box collider and a tag. StepLadder and Steps share the "Step"
		// tag.
		lm.trampoline = Prop("Trampoline", prefabs, "Trampoline");
		lm.stepLadder = Prop("StepLadder", prefabs, "Step");
		lm.steps = Prop("Steps", prefabs, "Step");
		lm.ramp = Prop("Ramp", prefabs, "Ramp");
		lm.reboundWall = Prop("ReboundWall", prefabs, "ReboundWall");
		var balloonPop = Obj("BalloonPop", prefabs);
		balloonPop.AddComponent<ParticleSystem>();
		// Two car templates, each with three blank colour materials and a body renderer. They are
		// handed to the CarSpawner later.
		var cars = new GameObject[2];
		for (int i = 0; i < cars.Length; i++)
		{
			cars[i] = Obj("Car" + i, prefabs);
			var car = cars[i].AddComponent<Car>();
			car.speed = 10;
			car.colors = Blanks<Material>(3);
			cars[i].AddComponent<AudioSource>();
			Obj("CarBody", cars[i]).AddComponent<MeshRenderer>();
		}

		// The ground, the courts and their stages.
		var court = Obj("Court", null, true, "Court");
		// The court's box collider is stored as Physics.ground. The boundary sits 40 units down
		// the z axis, behind the hoop at z 11.
		Physics.ground = court.AddComponent<BoxCollider>();
		var boundary = Obj("Boundary", null, true, "Boundary");
		boundary.AddComponent<BoxCollider>();
		boundary.transform.position = new Vector3(0, 0, 40);
		// The four courts and their stages start inactive. Index order is Driveway, Court1,
		// Court2, Stadium, which also matches the four shoot-position sets and the stadium crowd
		// at index 3.
		string[] courtNames = { "Driveway", "Court1", "Court2", "Stadium" };
		gm.courts = new GameObject[4];
		gm.stages = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			gm.courts[i] = Obj(courtNames[i], null, false);
			gm.courts[i].AddComponent<Animator>();
			gm.stages[i] = Obj("Stage" + i, null, false);
		}
		// Every court gets the same 20-spot layout, spread wider across x the further the court is
		// in the list.
		gm.drivewayPos = ShootPositions(1);
		gm.court1Pos = ShootPositions(1.2f);
		gm.court2Pos = ShootPositions(1.4f);
		gm.stadiumPos = ShootPositions(1.6f);

		// The hoop: the stadium's moving hoop, its styles and its contacts.
		var hoop = Obj("Hoop");
		hoop.transform.position = new Vector3(0, 0, 11);
		movingHoop = hoop.AddComponent<MovingHoop>();
		var hoopCosmetic = hoop.AddComponent<HoopCosmetic>();
		saveLoad.hoopScript = hoopCosmetic;
		hoopCosmetic.hoopStyles = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			hoopCosmetic.hoopStyles[i] = Obj("HoopStyle" + i, hoop);
		}
		// Ring and Net are triggers that the ball passes through, while Backboard and Rim are
		// solid. Each is tagged with its own name and placed locally on the hoop.
		Contact("Ring", hoop, 3, -0.5f, true);
		Contact("Net", hoop, 2.5f, -0.5f, true);
		Contact("Backboard", hoop, 3.5f, 0, false);
		Contact("Rim", hoop, 3, -1f, false);
		// The zoom point sits on the hoop. The shoot line is at z 8, the same depth where BallBody
		// places every ball.
		var zoomPoint = Obj("ZoomPoint");
		zoomPoint.transform.position = new Vector3(0, 0, 11);
		var shootLine = Obj("ShootLine").transform;
		shootLine.position = new Vector3(0, 0, 8);
		// The condition trigger starts inactive at (-2, 4, 9), just in front of and to the left of
		// the hoop.
		lm.conditionObj = Obj("Condition", null, false, "Condition");
		lm.conditionObj.AddComponent<BoxCollider>().isTrigger = true;
		lm.conditionObj.transform.position = new Vector3(-2, 4, 9);
		lm.movingHoop = Obj("MovingHoop", null, false);
		lm.hoops = new[] { hoop };
		lm.hoopScript = movingHoop;
		lm.hoop = hoop.transform;
		lm.shootLine = gm.shootLine = shootLine;
		gm.zoomPoint = zoomPoint.transform;

		// The main camera.
		var camObj = Obj("MainCamera", null, true, "MainCamera");
		camObj.transform.position = new Vector3(0, 12, -12);
		camObj.transform.rotation = Quaternion.LookRotation(new Vector3(0, 5, 8.75f) - camObj.transform.position);
		var cam = camObj.AddComponent<Camera>();
		cam.orthographic = true;
		cam.orthographicSize = 24;
		cameraFollow = camObj.AddComponent<CameraFollow>();
		cameraFollow.newPos = camObj.transform.position;
		cameraFollow.hoop = hoop.transform;
		cameraFollow.shootLine = shootLine;
		grayscale = camObj.AddComponent<Grayscale>();
		grayscale.material = new Material();
		// Grayscale starts disabled. Its fade switches it off again once the blend returns to 0.
		grayscale.enabled = false;
		gm.camScript = lm.camScript = cameraFollow;

		// The balls.
		var bounce = new PhysicMaterial();
		// The game ball starts inactive and holds 13 blank sounds.
		ball = BallBody("Ball", false, bounce).AddComponent<Ball>();
		ball.cam = cam;
		ball.sounds = Blanks<AudioClip>(13);
		ball.balloonPop = balloonPop;
		ball.ballTexture = new Material();
		ball.bounce = bounce;
		ball.clickMultiplier = 1.5f;
		for (int i = 0; i < 4; i++)
		{
			Skin("BallSkin" + i, ball.gameObject).ballScript = ball;
		}
		// BallBody adds exactly three AudioSources in order, so indices 0, 1 and 2 are the
		// general, bounce and interface sources.
		var ballAudio = ball.gameObject.GetComponents<AudioSource>();
		ball.audSource = ballAudio[0];
		ball.audBounce = ballAudio[1];
		ball.audInterface = ballAudio[2];
		// The tutorial ball mirrors the game ball but has aiming and power turned off at start. It
		// gets no skins of its own.
		tutorialBall = BallBody("TutorialBall", false, bounce).AddComponent<TutorialBall>();
		tutorialBall.cam = cam;
		tutorialBall.sounds = Blanks<AudioClip>(13);
		tutorialBall.ballTexture = new Material();
		tutorialBall.bounce = bounce;
		tutorialBall.noAim = tutorialBall.noPower = true;
		var tutorialAudio = tutorialBall.gameObject.GetComponents<AudioSource>();
		tutorialBall.audSource = tutorialAudio[0];
		tutorialBall.audBounce = tutorialAudio[1];
		tutorialBall.audInterface = tutorialAudio[2];
		// The menu ball is the only ball active at start, at (0, 0.5, 3). It uses just the first
		// two of its three audio sources and holds 4 sounds.
		menuBall = BallBody("MenuBall", true, bounce).AddComponent<BallMenu>();
		menuBall.transform.position = new Vector3(0, 0.5f, 3);
		menuBall.sounds = Blanks<AudioClip>(4);
		menuBall.bounce = bounce;
		menuBall.audSource = menuBall.GetComponents<AudioSource>()[0];
		menuBall.swish = menuBall.GetComponents<AudioSource>()[1];
		menuBall.ballTexture = new Material();
		for (int i = 0; i < 4; i++)
		{
			Skin("MenuBallSkin" + i, menuBall.gameObject).ballMenuScript = menuBall;
		}
		// The game ball is shared by GameManager, LevelManager and CameraFollow.
		gm.basketBall = lm.ballScript = cameraFollow.ballScript = ball;
		cameraFollow.ball = ball.transform;
		gm.menuBall = menuBall.gameObject;
		lm.tutorialBallScript = tutorialBall;

		// The game's world objects: lives, tallies, confetti, wind, scenery.
		var menuStuff = Obj("MenuStuff");
		var gameStuff = Obj("GameStuff", null, false);
		var lives = Obj("Lives", gameStuff);
		lm.lives = lives.transform;
		// Two lives sit at x -3 and -4. Each has four skin children to match the four ball styles.
		gm.livesObj = new GameObject[2];
		for (int i = 0; i < 2; i++)
		{
			gm.livesObj[i] = Obj("Life" + i, lives);
			gm.livesObj[i].transform.position = new Vector3(-3 - i, 0.5f, 7);
			var cosmetic = gm.livesObj[i].AddComponent<LivesCosmetic>();
			cosmetic.balls = new GameObject[4];
			for (int j = 0; j < 4; j++)
			{
				cosmetic.balls[j] = Obj("LifeSkin" + j, gm.livesObj[i]);
			}
		}
		// Four tally renderers start disabled, and five blank sprites are available for them.
		gm.scoreCount = new SpriteRenderer[4];
		for (int i = 0; i < 4; i++)
		{
			gm.scoreCount[i] = Obj("Tally" + i, gameStuff).AddComponent<SpriteRenderer>();
			gm.scoreCount[i].enabled = false;
		}
		gm.tally = Blanks<Sprite>(5);
		gm.confetti = Obj("Confetti");
		for (int i = 0; i < 3; i++)
		{
			var piece = Obj("Confetti" + i, gm.confetti);
			piece.AddComponent<ParticleSystem>();
			piece.AddComponent<AudioSource>();
		}
		lm.windParticle = Obj("Wind", null, false);
		lm.windParticle.AddComponent<ParticleSystem>();
		lm.windSound = Obj("WindSound").AddComponent<AudioSource>();
		// The spawner stands at x -30, rotated 90 degrees about y so its forward points along +x,
		// across the back of the court.
		var spawner = Obj("CarSpawner").AddComponent<CarSpawner>();
		spawner.transform.position = new Vector3(-30, 0, 25);
		spawner.transform.rotation = Quaternion.Euler(0, 90, 0);
		spawner.cars = cars;
		spawner.frequency = 6;
		var clouds = Obj("Clouds");
		for (int i = 0; i < 3; i++)
		{
			// The three clouds land at (-20, 10, -30), (0, 10, -5) and (20, 10, 20).
			Obj("Cloud" + i, clouds).AddComponent<Cloud>().transform.position = new Vector3(-20 + 20 * i, 10, -30 + 25 * i);
		}
		var birds = Obj("Birds");
		for (int i = 0; i < 2; i++)
		{
			var bird = Obj("Bird" + i, birds).AddComponent<Bird>();
			bird.transform.position = new Vector3(-8 + 16 * i, 0, 16);
			bird.moveSpeed = 0.05f;
			Obj("BirdBody" + i, bird.gameObject).AddComponent<Animator>();
		}
		// The crowd is a child of the stadium court, so it is only active in the hierarchy when
		// that court is. The three men stand at x -6, 0 and 6.
		var crowd = Obj("Crowd", gm.courts[3]);
		for (int i = 0; i < 3; i++)
		{
			var man = Obj("Man" + i, crowd);
			man.transform.position = new Vector3(-6 + 6 * i, 0, 20);
			man.AddComponent<Animator>();
			man.AddComponent<Man>().colour = Blanks<Material>(2);
			Obj("ManBody" + i, man).AddComponent<MeshRenderer>();
		}

		// The interface.
		var canvas = Obj("Canvas");
		var canvasAnim = canvas.AddComponent<Animator>();
		// One aim line is shared by the game ball and the tutorial ball. It starts hidden and
		// measures from the shoot line through the main camera.
		var line = Obj("AimLine", canvas, false).AddComponent<LineDraw>();
		line.line = line.gameObject.AddComponent<Image>();
		line.arrowPivot = Obj("ArrowPivot", line.gameObject).transform;
		line.arrowPoint = Obj("ArrowPoint", line.arrowPivot.gameObject).transform;
		line.shootPos = shootLine;
		line.cam = cam;
		ball.line = tutorialBall.line = line.gameObject;
		var fadeDark = Obj("FadeDark", canvas, false);
		fadeDark.AddComponent<Image>();
		var fadeAnim = fadeDark.AddComponent<Animator>();
		var gemsUi = Obj("GemsUi", canvas, false);
		gm.gemText = Label("GemText", gemsUi, "00");
		// The second camera for UI items starts inactive, and Menu toggles it.
		var uiItemCam = Obj("UiItemCam", null, false);
		uiItemCam.AddComponent<Camera>();
		var fps = Obj("FPS", canvas).AddComponent<FPS>();
		fps.tex = fps.gameObject.AddComponent<Text>();

		menu = Obj("Menu", canvas).AddComponent<Menu>();
		gm.menuUi = menu.gameObject;
		lm.menuScript = menu;
		saveLoad.menuScript = menu;
		menu.menuStuff = menuStuff;
		menu.gameStuff = gameStuff;
		menu.uiItemCam = uiItemCam;
		menu.ball = ball.gameObject;
		menu.ballMenu = menuBall.gameObject;
		menu.gemsUi = gemsUi;
		menu.helpCards = Obj("HelpCards", menu.gameObject, false);
		menu.helpCards2 = Obj("HelpCards2", menu.gameObject, false);
		menu.rewardAd = Obj("RewardAd", canvas, false);
		menu.canvasAnim = canvasAnim;
		menu.fadeDark = fadeDark;
		menu.camScript = cameraFollow;
		menu.hexagonGold = new Sprite();
		menu.levelScript = lm;
		menu.message = Obj("UnlockMessage", menu.gameObject, false);
		menu.messageTitle = Label("UnlockTitle", menu.message);
		menu.messageInfo = Label("UnlockInfo", menu.message);
		menu.notification = new Text[2];
		menu.notificationNumbers = new int[2];
		menu.longerRibbon = new Transform[2];
		// Each of the two ribbons holds a hidden notification badge showing "0".
		for (int i = 0; i < 2; i++)
		{
			menu.longerRibbon[i] = Obj("Ribbon" + i, menu.gameObject).transform;
			menu.notification[i] = Label("NotificationCount" + i, Obj("Notification" + i, menu.longerRibbon[i].gameObject, false), "0");
		}

		var levels = Obj("Levels", menu.gameObject);
		menu.levels = levels.AddComponent<Animator>();
		// Only the first of the 12 level tiles starts opaque and clickable. The other tiles and
		// the 11 connectors are half transparent. SaveLoad.Load calls Menu.LevelTile(i + 1) for
		// each completed stage i.
		menu.levelTiles = new Image[12];
		menu.connectTiles = new Image[11];
		for (int i = 0; i < 12; i++)
		{
			menu.levelTiles[i] = Obj("LevelTile" + i, levels).AddComponent<Image>();
			menu.levelTiles[i].color = i == 0 ? Color.white : new Color(1, 1, 1, 0.5f);
			menu.levelTiles[i].raycastTarget = i == 0;
			if (i > 0)
			{
				menu.connectTiles[i - 1] = Obj("Connector" + (i - 1), levels).AddComponent<Image>();
				menu.connectTiles[i - 1].color = new Color(1, 1, 1, 0.5f);
			}
		}

		// Four leaderboard rows start with "--- :" and "0".
		leaderBoard = Obj("Leaderboard", menu.gameObject).AddComponent<LeaderBoard>();
		menu.leaderboard = leaderBoard.gameObject.AddComponent<Animator>();
		leaderBoard.scores = new Text[4];
		leaderBoard.names = new Text[4];
		for (int i = 0; i < 4; i++)
		{
			leaderBoard.names[i] = Label("LeaderName" + i, leaderBoard.gameObject, "--- :");
			leaderBoard.scores[i] = Label("LeaderScore" + i, leaderBoard.gameObject, "0");
		}

		var settings = Obj("Settings", menu.gameObject);
		menu.settings = settings.AddComponent<Animator>();
		gm.noMusicTick = Obj("NoMusicTick", settings);
		gm.noSoundTick = Obj("NoSoundTick", settings);

		// Sign-in starts with only the sign-in button showing. SaveLoad.SignIn passes the result
		// to GPGButtons, and on failure to SignInFailed.
		gpg = Obj("GPG", menu.gameObject).AddComponent<GPGManager>();
		menu.GPG = gpg.gameObject.AddComponent<Animator>();
		gpg.signInFailed = Obj("SignInFailed", gpg.gameObject, false);
		gpg.signedInButton = Obj("SignInButton", gpg.gameObject);
		gpg.signedInButtons = new[] { Obj("LeaderboardsButton", gpg.gameObject, false), Obj("SignOutButton", gpg.gameObject, false) };
		saveLoad.gpgScript = gpg;

		gm.lockedText = Obj("LockedText", menu.gameObject, false);
		gm.adButton = Obj("AdButton", menu.gameObject, false);
		gm.gemsButton = Obj("GemsButton", menu.gameObject, false);
		unlockLevel = Obj("UnlockPanel", gm.gemsButton).AddComponent<UnlockLevel>();
		// One price per court, in court order. The Driveway is free, which matches levelsUnlocked
		// starting with only index 0 true.
		unlockLevel.levelPrices = new[] { 0, 20, 40, 60 };
		unlockLevel.priceText = Label("PriceText", unlockLevel.gameObject);
		unlockLevel.payText = Label("PayText", unlockLevel.gameObject);
		unlockLevel.message = Obj("NotEnoughGems", unlockLevel.gameObject, false);
		unlockLevel.fadeDark = fadeAnim;
		unlockLevel.menuScript = menu;

		// The shop.
		shop = Obj("Shop", canvas, false).AddComponent<ShopMenu>();
		menu.shop = shop.gameObject.AddComponent<Animator>();
		shop.menuScript = menu;
		shop.shopMusic = shop.gameObject.AddComponent<AudioSource>();
		shop.shopMusic.volume = 0;
		shop.aud2 = shop.gameObject.AddComponent<AudioSource>();
		shop.gemDrop = new AudioClip();
		shop.item = "Hoop";
		shop.border = Obj("Border", shop.gameObject).AddComponent<Image>();
		shop.itemDescription = new[] { Label("ItemName0", shop.gameObject), Label("ItemName1", shop.gameObject) };
		shop.purchaseBox = Obj("PurchaseBox", shop.gameObject, false);
		dialogueBox = Obj("DialogueBox", shop.gameObject, false).AddComponent<DialogueBox>();
		dialogueBox.tex = Label("DialogueText", dialogueBox.gameObject);
		// Three dialogue lines, used through DialogueBox's tex label.
		dialogueBox.dialogue = new List<string> { "Buy this item?", "Not enough gems", "Item unlocked" };
		shop.dialogueBox = dialogueBox.gameObject;
		shop.gemValue = new[] { Label("GemValue0", shop.purchaseBox), Label("GemValue1", dialogueBox.gameObject) };
		shop.insufficentGems = Obj("InsufficientGems", shop.gameObject, false);
		shop.selectBox = Obj("SelectBox", shop.gameObject, false);
		shop.selectButton = Obj("SelectButton", shop.gameObject);
		shop.gemButton = Obj("GemButton", shop.gameObject);
		shop.changeButton = Obj("ChangeButton", shop.gameObject);
		shop.backButton2 = Obj("BackButton2", shop.gameObject, false);
		var storeHoop = Obj("StoreHoop", shop.gameObject).AddComponent<HoopStoreCosmetic>();
		storeHoop.hoops = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			storeHoop.hoops[i] = Obj("StoreHoopStyle" + i, storeHoop.gameObject);
		}
		// The first item of each kind is free, matching hoopUnlocks[0] and ballUnlocks[0] being
		// set true in SaveLoad.Awake.
		shop.hoopItems = ShopItems("HoopItems", "Hoop", hoopItems, new[] { 0, 10, 20, 30 });
		shop.hoopAnim = shop.hoopItems.AddComponent<Animator>();
		shop.ballItems = ShopItems("BallItems", "Ball", ballItems, new[] { 0, 5, 10, 15 });
		shop.ballAnim = shop.ballItems.AddComponent<Animator>();
		// The hoop items' colliders come first (indices 0 to 3), then the ball items' (4 to 7).
		var colliders = new List<BoxCollider>();
		foreach (var item in hoopItems) colliders.Add(item.GetComponent<BoxCollider>());
		foreach (var item in ballItems) colliders.Add(item.GetComponent<BoxCollider>());
		shop.scrollCollider = colliders.ToArray();
		// names, items, col and itemObjects are parallel arrays: index 0 is hoops, 1 is balls, 2
		// is gems.
		selectionScreen = Obj("SelectScreen", shop.gameObject, false).AddComponent<SelectionScreen>();
		shop.selectScreen = selectionScreen.gameObject;
		selectionScreen.shopScript = shop;
		selectionScreen.names = new[] { "Hoops", "Balls", "Gems" };
		selectionScreen.items = new[] { "Hoop", "Ball", "Gems" };
		selectionScreen.col = new[] { Color.red, Color.blue, Color.green };
		selectionScreen.itemDescription = new[] { Label("CategoryName0", selectionScreen.gameObject), Label("CategoryName1", selectionScreen.gameObject) };
		selectionScreen.itemObjects = new[] { Obj("CategoryHoop", selectionScreen.gameObject), Obj("CategoryBall", selectionScreen.gameObject), Obj("CategoryGems", selectionScreen.gameObject) };
		selectionScreen.shopColour = Obj("ShopColour", selectionScreen.gameObject).AddComponent<Image>();
		selectionScreen.cloudColour = Obj("CloudColour", selectionScreen.gameObject).AddComponent<Image>();

		// The game's screens.
		gm.gameUi = Obj("GameUi", canvas, false);
		gm.scoreText = new[] { Label("Score0", gm.gameUi, "00"), Label("Score1", gm.gameUi, "00") };
		lm.message = Obj("LevelMessage", gm.gameUi, false);
		lm.messageTitle = Label("LevelTitle", lm.message);
		lm.messageInfo = Label("LevelInfo", lm.message);
		lm.backButton = Obj("BackButton", gm.gameUi);
		lm.replayButton = Obj("ReplayButton", gm.gameUi);
		lm.clickBlocker = Obj("ClickBlocker", gm.gameUi, false);
		lm.aimInfos = new[] { Obj("AimInfo0", gm.gameUi, false), Obj("AimInfo1", gm.gameUi, false), Obj("AimInfo2", gm.gameUi, false) };
		tutorialBall.powerBar = Obj("PowerBar", gm.gameUi, false);
		gm.wordsOfEncouragement = Obj("Encouragement", gm.gameUi, false);
		var words = Obj("Words", gm.wordsOfEncouragement).AddComponent<WordsOfEncouragement>();
		words.gameObject.AddComponent<Text>();
		words.anim = words.gameObject.AddComponent<Animator>();
		words.words = new List<string> { "Nice!", "Great Shot!", "Swish!", "On Fire!" };

		gameOver = Obj("GameOver", canvas, false).AddComponent<GameOver>();
		gm.gameOverUi = gameOver.gameObject;
		gm.scoreUi = Label("FinalScore", gameOver.gameObject, "00");
		gameOver.scoreText = Obj("ScoreTitle", gameOver.gameObject);
		gameOver.highScoreText = Obj("HighScoreTitle", gameOver.gameObject, false);
		gameOver.letters = Obj("Letters", gameOver.gameObject, false);
		highScoreLetters = gameOver.letters.AddComponent<HighScoreLetters>();
		gameOver.letterScript = highScoreLetters;
		highScoreLetters.snapValue = 100;
		// Three letter wheels snap every 100 units and slide between 0 and 2500. letterNum 0 to 2
		// matches letter1 to letter3.
		var wheels = new ScrollingText[3];
		for (int i = 0; i < 3; i++)
		{
			wheels[i] = Obj("Letter" + (i + 1), gameOver.letters).AddComponent<ScrollingText>();
			wheels[i].letterNum = i;
			wheels[i].snapValue = 100;
			wheels[i].slideLimit = new[] { 0, 2500 };
		}
		highScoreLetters.letter1 = wheels[0];
		highScoreLetters.letter2 = wheels[1];
		highScoreLetters.letter3 = wheels[2];

		// The level-end panel is shared by GameManager and LevelManager. Its title starts as "Out
		// of Lives".
		levelComplete = Obj("LevelOver", canvas, false).AddComponent<LevelComplete>();
		gm.levelOverUi = levelComplete.gameObject;
		lm.levelEnd = levelComplete;
		levelComplete.title = Label("LevelOverTitle", levelComplete.gameObject, "Out of Lives");
		levelComplete.title.gameObject.AddComponent<Animator>();
		levelComplete.restoresText = Label("RestoresText", levelComplete.gameObject);
		levelComplete.rewardAd = Obj("LevelRewardAd", levelComplete.gameObject);
		levelComplete.nextLevel = Obj("NextLevel", levelComplete.gameObject, false);
		levelComplete.playButton = Obj("PlayButton", levelComplete.gameObject).AddComponent<Image>();
		levelComplete.playButton.gameObject.AddComponent<Button>();

		Host.Begin();
		Host.Frame();
	}

	/// <summary>
	/// SetParent with worldPositionStays false keeps the local transform, so positions set
	/// afterwards are relative to the parent. The tag is only set when one is given, and the active
	/// state is applied last.
	/// </summary>
	static GameObject Obj(string name, GameObject parent = null, bool active = true, string tag = null)
	{
		var go = new GameObject(name);
		if (parent != null)
		{
			go.transform.SetParent(parent.transform, false);
		}
		if (tag != null)
		{
			go.tag = tag;
		}
		go.SetActive(active);
		return go;
	}

	/// <summary>
	/// Adds a Text to a new active child and sets its starting text, which defaults to empty.
	/// </summary>
	static Text Label(string name, GameObject parent, string text = "")
	{
		var label = Obj(name, parent).AddComponent<Text>();
		label.text = text;
		return label;
	}

	static GameObject Prop(string name, GameObject parent, string tag)
	{
		var prop = Obj(name, parent, true, tag);
		prop.AddComponent<BoxCollider>();
		return prop;
	}

	/// <summary>
	/// Each contact is tagged with its own name and placed at (0, y, z) relative to the hoop.
	/// </summary>
	static void Contact(string name, GameObject hoop, float y, float z, bool trigger)
	{
		var contact = Obj(name, hoop, true, name);
		contact.transform.localPosition = new Vector3(0, y, z);
		contact.AddComponent<BoxCollider>().isTrigger = trigger;
	}

	/// <summary>
	/// Every ball starts at (0, 0.65, 8) with a 0.5 radius sphere. It gets three AudioSources,
	/// which callers read back by index.
	/// </summary>
	static GameObject BallBody(string name, bool active, PhysicMaterial bounce)
	{
		var body = Obj(name, null, active);
		body.transform.position = new Vector3(0, 0.65f, 8);
		body.AddComponent<Rigidbody>();
		var sphere = body.AddComponent<SphereCollider>();
		sphere.radius = 0.5f;
		sphere.material = bounce;
		for (int i = 0; i < 3; i++)
		{
			body.AddComponent<AudioSource>();
		}
		return body;
	}

	/// <summary>
	/// A ball skin has a mesh, a particle trail and a BallCosmetic. The caller sets the cosmetic's
	/// back-reference.
	/// </summary>
	static BallCosmetic Skin(string name, GameObject parent)
	{
		var skin = Obj(name, parent);
		skin.AddComponent<MeshRenderer>().material = new Material();
		skin.AddComponent<ParticleSystem>();
		skin.AddComponent<ParticleSystemRenderer>().trailMaterial = new Material();
		return skin.AddComponent<BallCosmetic>();
	}

	/// <summary>
	/// This is an instance method because it parents to the shop field, so it must run after shop
	/// is set. Item i sits at local x = 2i and is named prefix plus i + 1, e.g. "Hoop 1". prices
	/// must be at least as long as items.
	/// </summary>
	GameObject ShopItems(string name, string prefix, ScaleTowardsMiddle[] items, int[] prices)
	{
		var panel = Obj(name, shop.gameObject, false);
		panel.transform.position = new Vector3(0, 8, 0);
		var row = Obj(prefix + "Row", panel);
		for (int i = 0; i < items.Length; i++)
		{
			var item = Obj(prefix + i, row);
			item.transform.localPosition = new Vector3(2 * i, 0, 0);
			item.AddComponent<MeshRenderer>();
			item.AddComponent<BoxCollider>();
			items[i] = item.AddComponent<ScaleTowardsMiddle>();
			items[i].shopScript = shop;
			items[i].num = i;
			items[i].price = prices[i];
			items[i].itemName = prefix + " " + (i + 1);
			items[i].lockedMaterial = new Material();
			items[i].unlockedMaterial = new Material();
		}
		return panel;
	}

	/// <summary>
	/// Returns 20 spots in four rows of five. i / 5 is integer division, so each row is 1.5 units
	/// closer to the camera than the last. For example, i = 7 with spread 1.2 gives x = 2 × 1.2 =
	/// 2.4 and z = 8 - 1.5 = 6.5.
	/// </summary>
	static Vector3[] ShootPositions(float spread)
	{
		float[] across = { 0, -2, 2, -3, 3 };
		var positions = new Vector3[20];
		for (int i = 0; i < 20; i++)
		{
			positions[i] = new Vector3(across[i % 5] * spread, 0, 8 - i / 5 * 1.5f);
		}
		return positions;
	}

	/// <summary>Blank placeholders for the art and sounds.</summary>
	static T[] Blanks<T>(int count) where T : new()
	{
		// Each element is a separate new instance.
		var blanks = new T[count];
		for (int i = 0; i < count; i++)
		{
			blanks[i] = new T();
		}
		return blanks;
	}
}
