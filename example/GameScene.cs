/*
 * Assembles playable scenes entirely in code: Load and LoadOnline each create a GameScene, hand
 * one of its build methods to EngineHost.LoadScene as a callback, run a single EngineHost.Frame
 * and return the instance. BuildPitch creates the pitch that every mode shares, wires the
 * components together by assigning their inspector fields directly, adds the objects of the chosen
 * mode and finishes with BuildScenery. BuildOnline builds only the table screen. Every object
 * comes either from Make or from EngineHost.Prefab with components added to it. Only BuildPitch
 * fills the public fields, so after LoadOnline they stay null.
 */
using System;
using System.IO;
using UnityEngine;
using Facebook;
using GameServer;

/// <summary>
/// The host's part: builds the scenes the engine would load (objects, components, inspector
/// values, prefabs), a game mode's pitch or the TestOnline scene. The start and the tests use it.
/// </summary>
public class GameScene
{
	/// <summary>
	/// Where the ball rests. It is used for the scene ball and reused as TimeAttack's ball position
	/// and as SkillShots' first ball position. It also sits at the centre of the ball zones built
	/// for ClockShowDown and SuddenDeath (x -5..-3, z 86..94), so changing it means moving those
	/// zones too.
	/// </summary>
	public static readonly Vector3 BallSpot = new Vector3(-4, -18.57f, 90);
	public GameObject gameManager;
	public GameObject ball;
	public GameObject mainCamera;
	public GameObject target;
	public GameObject ballPrefab;

	/// <summary>Loads the pitch of a game mode and runs its first frame (Awake and Start).</summary>
	public static GameScene Load(GameManager.GameMode mode)
	{
		GameScene scene = new GameScene();
		// The build is passed as a callback rather than run here, and Frame runs only after it, so
		// every field assignment in the build is done before that frame.
		EngineHost.LoadScene(() => scene.BuildPitch(mode));
		EngineHost.Frame();
		return scene;
	}

	/// <summary>Loads the TestOnline scene and runs its first frame; the stand-ins read the sample data.</summary>
	public static GameScene LoadOnline()
	{
		// Both data paths are set before the scene is built and its first frame runs, and they
		// resolve against the program's base directory rather than the working directory.
		FB.DataFile = Path.Combine(AppContext.BaseDirectory, "facebook.json");
		ScoreServer.DataFile = Path.Combine(AppContext.BaseDirectory, "scores.json");
		GameScene scene = new GameScene();
		EngineHost.LoadScene(scene.BuildOnline);
		EngineHost.Frame();
		return scene;
	}

	void BuildPitch(GameManager.GameMode mode)
	{
		EngineHost.AddLayer("Hide", 8);
		// ballPrefab comes from EngineHost.Prefab and the scene ball from a plain GameObject;
		// MakeBall gives both the same mesh child, scale, rigidbody and scripts.
		ballPrefab = MakeBall(EngineHost.Prefab("Ball"));
		ball = MakeBall(new GameObject("Ball"));
		// Placed after MakeBall, so the ball already has scale 0.5 and sits at BallSpot before the
		// stand and camera are parented to it.
		ball.transform.position = BallSpot;
		target = Make("Target", null, new Vector3(-4, -14, 115), typeof(MeshRenderer));
		// The stand is a child of the ball, so its offset is in the ball's scaled local space and
		// it moves with the ball.
		GameObject stand = Make("BallStand", ball, new Vector3(0.02f, -1.28f, 0.2f), typeof(MeshRenderer));
		stand.transform.eulerAngles = new Vector3(270, 0, 0);
		// Poles sits where the target does, so the child poles at local x -5 and 5 end up at world
		// x -9 and 1, either side of the target's x of -4.
		GameObject poles = Make("Poles", null, new Vector3(-4, -14, 115));
		GameObject poleLeft = Make("PoleLeft", poles, new Vector3(-5, 0, 0), typeof(MeshRenderer), typeof(BoxCollider));
		GameObject poleRight = Make("PoleRight", poles, new Vector3(5, 0, 0), typeof(MeshRenderer), typeof(BoxCollider));

		mainCamera = Make("Main Camera", ball, Vector3.zero, typeof(Camera), typeof(CameraMovement));
		// MainCamera is the tag that Unity's Camera.main searches for.
		mainCamera.tag = "MainCamera";
		// With the ball unrotated at BallSpot and scaled 0.5, TransformPoint(0.25, 1.6, -5.8)
		// gives about (-3.875, -17.77, 87.1), slightly above and behind the ball; as a child, the
		// camera keeps that offset when the ball moves.
		mainCamera.transform.position = ball.transform.TransformPoint(0.25f, 1.6f, -5.8f);
		mainCamera.transform.eulerAngles = new Vector3(354, 0, 0);
		// A second camera aimed at the target through CameraRotation; nothing here keeps a
		// reference to it.
		Make("Menu Camera", null, new Vector3(0, -10, 60), typeof(Camera), typeof(CameraRotation)).GetComponent<CameraRotation>().lookAtobject = target;

		// All managers share one object, which is what lets the GetComponent calls below find each
		// other's instances; Make adds them in the listed order.
		gameManager = Make("GameManager", null, Vector3.zero, typeof(GameManager), typeof(InputManager), typeof(BallHandler), typeof(EventManager), typeof(GUIManager), typeof(PopUpManager), typeof(ParticleEffectManager), typeof(ScoreManager), typeof(GuiTextManager), typeof(Practice), typeof(BallSelectionManager));
		GameManager game = gameManager.GetComponent<GameManager>();
		// The mode is also stored on GameManager, but the branches below test the parameter, not
		// this field.
		game._gameMode = mode;
		// The same two pole objects are given to ParticleEffectManager below as its pole
		// colliders.
		game._poles = new GameObject[] { poleLeft, poleRight };
		InputManager input = gameManager.GetComponent<InputManager>();
		input.camera = mainCamera.camera;
		input._gball = ball;
		input.Target = target;
		input._iballDetectingRange = 60;
		input._gameManager = game;
		// This EventManager instance is reused for CameraMovement below, so both scripts share one
		// event manager.
		input._eventmanager = gameManager.GetComponent<EventManager>();
		input.flickSensityvity = 10;
		input.swingSensitivity = 1;
		BallHandler ballHandler = gameManager.GetComponent<BallHandler>();
		// BallHandler gets the one-element array holding the prefab ball, not the ball already in
		// the scene.
		ballHandler.ballPrefab = new GameObject[] { ballPrefab };
		ballHandler._ballStand = stand;
		ballHandler.target = target;

		CameraMovement follow = mainCamera.GetComponent<CameraMovement>();
		// The two range markers sit 2.5 units either side of BallSpot's x (-6.5 and -1.5 around
		// -4), at y -18 and z 90.
		follow.leftCameraRange = Make("LeftCameraRange", null, new Vector3(-6.5f, -18, 90));
		follow.rightCameraRange = Make("RightCameraRange", null, new Vector3(-1.5f, -18, 90));
		follow._glookAt = target;
		// CameraObject is a separate marker 5 units ahead of BallSpot on z (95 against 90).
		follow._cameraObject = Make("CameraObject", null, new Vector3(-4, -18, 95));
		follow._inputManager = input;
		follow._gameManager = game;
		follow._ballHandler = ballHandler;
		follow._eventManager = input._eventmanager;

		// Only classic sets isSelected, so exactly one of the two ball types starts selected.
		BallType classic = new BallType();
		classic.isSelected = true;
		classic.ballTexture = new Texture2D(64, 64);
		classic.speedInAir = 20;
		classic.windResistance = 2;
		classic.SwingAngel = 1;
		BallType fire = new BallType();
		fire.ballTexture = new Texture2D(32, 32);
		fire.speedInAir = 30;
		fire.windResistance = 1;
		fire.SwingAngel = 2;
		gameManager.GetComponent<BallSelectionManager>()._ballType = new BallType[] { classic, fire };

		GuiTextManager texts = gameManager.GetComponent<GuiTextManager>();
		// One GUIText object per TextType (score, timer, multiplier), each a root object made by
		// GuiText.
		texts._guiTextItems = new GuiTextItem[] { GuiText("ScoreText", TextType.score), GuiText("TimerText", TextType.timer), GuiText("MultiplierText", TextType.multiplier) };

		BuildPopUps(gameManager.GetComponent<PopUpManager>());
		ParticleEffectManager particles = gameManager.GetComponent<ParticleEffectManager>();
		particles.poleLeftCollider = poleLeft;
		particles.poleRightCollider = poleRight;
		// Each Particle prefab gets CFX_AutoDestructShuriken and a 1 s system duration; the
		// bar-hitting effect instead fades through AutoDestruct after 1 s.
		particles.celeBrationParticle = new GameObject[] { Particle("Confetti"), Particle("Fireworks") };
		particles.goalParticle = Particle("GoalParticle");
		particles.poleLeftParticle = Particle("PoleLeftParticle");
		particles.poleRightParticle = Particle("PoleRightParticle");
		particles.waveParticle = Particle("WaveParticle");
		particles.barhittingparticle = Fading(EngineHost.Prefab("BarHittingParticle"), 1);
		// The three power-up effects also get BallFollowParticle, which is added after the
		// auto-destruct component.
		particles.powerUpparticle = new GameObject[] { Particle("PowerUpX2", typeof(BallFollowParticle)), Particle("PowerUpX3", typeof(BallFollowParticle)), Particle("PowerUpX4", typeof(BallFollowParticle)) };

		// The three mode blocks use separate ifs on distinct values, so at most one runs; any
		// other mode gets only the shared pitch and the scenery.
		if (mode == GameManager.GameMode.ClockShowDown)
		{
			TimeAttack timeAttack = Make("TimeAttack", null, Vector3.zero, typeof(TimeAttack), typeof(TimeAttackScreenGUIItemsManager)).GetComponent<TimeAttack>();
			// The zone from _zoneMin to _zoneMax is 2 units wide on x and 8 deep on z, flat at the
			// ball's height, with BallSpot at its centre; SuddenDeath below uses the same bounds.
			timeAttack._ballPos = BallSpot;
			timeAttack._zoneMin = new Vector3(-5, -18.57f, 86);
			timeAttack._zoneMax = new Vector3(-3, -18.57f, 94);
			timeAttack._shotsPerRound = 2;
			timeAttack._flashingZone = Make("FlashingZone", null, new Vector3(-4, -14, 115), typeof(MeshRenderer));
			// The flashing zone and the round label below start inactive, with their references
			// already set on the scripts.
			timeAttack._flashingZone.SetActive(false);
			timeAttack._useFlashingZone = true;
			GameObject roundLabel = Make("RoundLabel", null, Vector3.zero, typeof(GUIText));
			roundLabel.SetActive(false);
			timeAttack.GetComponent<TimeAttackScreenGUIItemsManager>()._items = new GameObject[] { roundLabel };
		}
		if (mode == GameManager.GameMode.SuddenDeath)
		{
			SuddenDeath suddenDeath = Make("SuddenDeath", null, Vector3.zero, typeof(SuddenDeath)).GetComponent<SuddenDeath>();
			suddenDeath._totalBalls = 3;
			suddenDeath._targetPrefab = EngineHost.Prefab("TargetRing");
			suddenDeath._targetPrefab.AddComponent<MeshRenderer>();
			suddenDeath._ballZoneMin = new Vector3(-5, -18.57f, 86);
			suddenDeath._ballZoneMax = new Vector3(-3, -18.57f, 94);
		}
		if (mode == GameManager.GameMode.SkillShots)
		{
			// This single instruction prefab is shared: SetChallengeText, InstructionManager and
			// ChallengeInstructor all point at it, and its happy child starts inactive.
			GameObject instruction = EngineHost.Prefab("InstructionScreen");
			Make("happy", instruction, Vector3.zero, typeof(MeshRenderer)).SetActive(false);
			// AddComponent returns the new component, so the GUIText added to the same prefab
			// becomes SetChallengeText's text field.
			instruction.AddComponent<SetChallengeText>()._instructionGUIText = instruction.AddComponent<GUIText>();
			GameObject level = Make("SkillShots", null, Vector3.zero, typeof(SkillShots), typeof(LevelHandler), typeof(InstructionManager));
			// The second position is 0.5 larger in x and 2 smaller in z than BallSpot, and still
			// inside the x -5..-3, z 86..94 zone used by the other modes.
			level.GetComponent<SkillShots>()._ballPositions = new Vector3[] { BallSpot, new Vector3(-3.5f, -18.57f, 88) };
			level.GetComponent<SkillShots>()._zoneRange = 1;
			LevelHandler levelHandler = level.GetComponent<LevelHandler>();
			levelHandler._arrLevelAssetHandlers = new GameObject[] { Make("Ring1", null, new Vector3(-0.5f, -9.5f, 100), typeof(MeshRenderer), typeof(LevelAssetHandler)), Make("Ring2", null, new Vector3(3, -3.5f, 109), typeof(MeshRenderer), typeof(LevelAssetHandler)) };
			levelHandler._minX = -20;
			levelHandler._maxX = 30;
			level.GetComponent<InstructionManager>()._instructionScreen = instruction;
			// PoleMovementRotation goes on the Poles parent, so whatever it does to its own
			// transform carries both poles together.
			poles.AddComponent<PoleMovementRotation>();
			Make("Challenge", null, Vector3.zero, typeof(ChallengeInstructor)).GetComponent<ChallengeInstructor>()._instructionScreen = instruction;
		}
		// Scenery is built for every mode, after the mode blocks.
		BuildScenery();
	}

	/// <summary>The ball: rigidbody resting on the stand, power type, swing, and its mesh as first child.</summary>
	static GameObject MakeBall(GameObject ball)
	{
		// The mesh is a child, so the 0.5 scale set next also applies to it through the parent.
		Make("BallMesh", ball, Vector3.zero, typeof(MeshRenderer));
		ball.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
		Rigidbody body = ball.AddComponent<Rigidbody>();
		// With isKinematic on and gravity off, the body is not moved by the physics simulation, so
		// the ball stays where it is placed until a script changes these flags.
		body.useGravity = false;
		body.isKinematic = true;
		// Each call creates its own BallProperty, so the prefab and the scene ball never share
		// one.
		ball.AddComponent<Ball>()._ballProperty = new BallProperty();
		ball.AddComponent<Swing>();
		return ball;
	}

	GuiTextItem GuiText(string name, TextType type)
	{
		GuiTextItem item = new GuiTextItem();
		item._textType = type;
		// The text object is a root made at the origin; only its GUIText component is kept in the
		// item.
		item._guiText = Make(name, null, Vector3.zero, typeof(GUIText)).GetComponent<GUIText>();
		return item;
	}

	/// <summary>The screen managers and their screen prefabs, each a panel with a collider.</summary>
	static void BuildPopUps(PopUpManager popUps)
	{
		GameObject holder = Make("PopUps", null, Vector3.zero);
		// Screens called with no names gives an empty _screens array, so the main and shop
		// managers get only a button child under their own object.
		popUps._screenmanager = Screens(holder, "MainScreen");
		Make("PlayButton", popUps._screenmanager.gameObject, Vector3.zero, typeof(BoxCollider));
		popUps._shopscreen = Screens(holder, "ShopScreen");
		Make("BuyButton", popUps._shopscreen.gameObject, Vector3.zero, typeof(BoxCollider));
		popUps._powerUpsubScreenManager = Screens(holder, "PowerUpScreens", "great", "good", "Awesome", "3", "LevelUp");
		popUps._ScoresubScreenManager = Screens(holder, "ScoreScreens", "ScoreIncreaser");
		// Index 0 is ScoreIncreaser, the only screen of ScoreScreens; putting another name before
		// it in that call would move these settings to a different prefab.
		GameObject scorePopUp = popUps._ScoresubScreenManager._screens[0];
		scorePopUp.AddComponent<GUIText>().fontSize = 46;
		scorePopUp.AddComponent<ScoreIncreaser>().targetPos = new Vector3(0.5f, 0.9f, 0);
		popUps._multiplierScreenManager = Screens(holder, "MultiplierScreens", "MultiplierIncreaser");
		popUps._timerScreenManager = Screens(holder, "TimerScreens", "TimeIncreaser");
		popUps._roundUpScreenManager = Screens(holder, "RoundUpScreens", "RoundUpPopUp");
		popUps._NotenoughCoins = Screens(holder, "NotEnoughCoinsScreens", "NotEnoughCoins");
	}

	static ScreenManager Screens(GameObject holder, string name, params string[] screens)
	{
		ScreenManager manager = Make(name, holder, Vector3.zero, typeof(ScreenManager)).GetComponent<ScreenManager>();
		manager._screens = new GameObject[screens.Length];
		for (int i = 0; i < screens.Length; i++)
		{
			// The names are stored in the order given, and BuildPopUps relies on that order when
			// it reads index 0.
			manager._screens[i] = EngineHost.Prefab(screens[i]);
			Make("Panel", manager._screens[i], Vector3.zero, typeof(MeshRenderer), typeof(BoxCollider));
		}
		return manager;
	}

	/// <summary>A particle prefab that removes itself when its system stops (1 s).</summary>
	static GameObject Particle(string name, params Type[] more)
	{
		GameObject particle = EngineHost.Prefab(name);
		particle.AddComponent<CFX_AutoDestructShuriken>();
		particle.particleSystem.duration = 1;
		// Extra component types are added after the auto-destruct component, in the order passed.
		foreach (Type type in more)
			particle.AddComponent(type);
		return particle;
	}

	/// <summary>A fading object removed after time seconds (AutoDestruct).</summary>
	static GameObject Fading(GameObject go, float time)
	{
		go.AddComponent<MeshRenderer>();
		AutoDestruct fade = go.AddComponent<AutoDestruct>();
		// Every fading object gets isAlpha; the only times used here are 1 s for bar hits and 0.2
		// s for sparks.
		fade.time = time;
		fade.isAlpha = true;
		return go;
	}

	/// <summary>Moving scenery, the swipe trail, effects, screen adaptation and the power bar.</summary>
	static void BuildScenery()
	{
		AddMoveMent clouds = Make("Clouds", null, new Vector3(0, 20, 200), typeof(MeshRenderer), typeof(AddMoveMent)).GetComponent<AddMoveMent>();
		// The scrolling script gets the material of the object's own renderer; the grass below
		// does the same but scrolls only on x.
		clouds._mMyMaterial = clouds.renderer.material;
		clouds._fSpeedX = 0.5f;
		clouds._fSpeedY = 2.5f;
		OffSetManager grass = Make("Grass", null, new Vector3(0, -19, 100), typeof(MeshRenderer), typeof(OffSetManager)).GetComponent<OffSetManager>();
		grass._mMyMaterial = grass.renderer.material;
		grass._fSpeedX = 0.01f;
		GameObject windmill = Make("Windmill", null, new Vector3(30, 0, 150), typeof(WingRotation));
		windmill.GetComponent<WingRotation>()._wing = Make("Wing", windmill, Vector3.zero, typeof(MeshRenderer));
		windmill.GetComponent<WingRotation>().rotationSpeed = 2;
		WingMovement plane = Make("Plane", null, new Vector3(0, 30, 160), typeof(WingMovement)).GetComponent<WingMovement>();
		plane.transform.eulerAngles = new Vector3(0, 270, 0);
		plane._ismovement = true;
		plane.movementSpeed = 5;
		plane.leftRestriction = -40;
		plane.rightRestriction = 40;
		GameObject flashes = Make("FlashingCameras", null, new Vector3(0, -10, 120), typeof(FlashingCamera));
		FlashingCamera flashing = flashes.GetComponent<FlashingCamera>();
		flashing.cameraObj = new GameObject[] { Make("Flash1", flashes, new Vector3(-20, 0, 0), typeof(MeshRenderer)), Make("Flash2", flashes, Vector3.zero, typeof(MeshRenderer)), Make("Flash3", flashes, new Vector3(20, 0, 0), typeof(MeshRenderer)) };
		flashing._WatingTime = 0.5f;
		// Saved with only the first camera of the set on, the one the script starts from.
		flashing.cameraObj[1].SetActive(false);
		flashing.cameraObj[2].SetActive(false);
		GetRankOnStats rank = Make("RankBoard", null, Vector3.zero, typeof(GetRankOnStats)).GetComponent<GetRankOnStats>();
		rank._goTimeRank = Make("TimeRank", rank.gameObject, Vector3.zero, typeof(GUIText));
		rank._position = new Vector3(0.1f, 0.9f, 0);
		rank._otherPosition = new Vector3(0.2f, 0, 0);
		// The swipe trail exists only as a prefab handed to TrailManager, with its TrailRenderer
		// and TrailTest already added.
		GameObject trail = EngineHost.Prefab("SwipeTrail");
		trail.AddComponent<TrailRenderer>();
		trail.AddComponent<TrailTest>();
		Make("TrailManager", null, Vector3.zero, typeof(TrailManager)).GetComponent<TrailManager>().swipeTrailPrefab = trail;
		// BallSparks sits at BallSpot's x and z and 0.57 above it, and its projectile is a Fading
		// object removed after 0.2 s.
		CreateProjectile projectiles = Make("BallSparks", null, new Vector3(-4, -18, 90), typeof(CreateProjectile)).GetComponent<CreateProjectile>();
		projectiles.ProjectileObj = Fading(EngineHost.Prefab("Spark"), 0.2f);
		projectiles.time = 0.1f;
		Make("ProfileImage", null, Vector3.zero, typeof(GUITexture), typeof(ImageLoader));

		GameObject quality = Make("Quality", null, Vector3.zero, typeof(QuqlityHandler), typeof(PerformanceHelper));
		quality.GetComponent<QuqlityHandler>()._gActivateObject = new GameObject[] { Make("Shadows", null, Vector3.zero, typeof(MeshRenderer)) };
		PerformanceDataMaterial lowGrass = new PerformanceDataMaterial();
		// The material entry points at the grass object made above, with a new alternate Material,
		// tiling (2, 2) and offset (0.5, 0).
		lowGrass._OriginalObj = grass.gameObject;
		lowGrass._AlternateMaterial = new Material();
		lowGrass._TileOffset = new Vector2(0.5f, 0);
		lowGrass._TilingValue = new Vector2(2, 2);
		PerformanceDataPrefab lowStand = new PerformanceDataPrefab();
		// Stadium is made as a child of a new Stands root at local z 130; Seats below reaches the
		// same Stands through Stadium's parent, so this line must come first.
		lowStand._OriginalObj = Make("Stadium", Make("Stands", null, Vector3.zero), new Vector3(0, 0, 130), typeof(MeshRenderer));
		lowStand._NewObjectPrefab = EngineHost.Prefab("StadiumLow");
		lowStand._NewObjectPrefab.AddComponent<MeshRenderer>();
		lowStand._ModifiedTransformValues = true;
		// Only the stadium entry sets _ModifiedTransformValues and a position, (0, 0, 120), which
		// is 10 nearer than the original's 130; the seats entry leaves both unset.
		lowStand._Position = new Vector3(0, 0, 120);
		quality.GetComponent<PerformanceHelper>()._MaterialOptimizeArray = new PerformanceDataMaterial[] { lowGrass };
		PerformanceDataPrefab lowSeats = new PerformanceDataPrefab();
		lowSeats._OriginalObj = Make("Seats", lowStand._OriginalObj.transform.parent.gameObject, new Vector3(0, 2, 125), typeof(MeshRenderer));
		lowSeats._NewObjectPrefab = EngineHost.Prefab("SeatsLow");
		quality.GetComponent<PerformanceHelper>()._ObjectOptimizeArray = new PerformanceDataPrefab[] { lowStand, lowSeats };
		// The power bar starts with an x scale of 10 and a y scale of 0.
		Make("PowerBar", null, Vector3.zero, typeof(MeshRenderer), typeof(BarAnimation)).transform.localScale = new Vector3(10, 0, 1);
	}

	/// <summary>The online test screen: the two handlers, TestOnline and its table prefab.</summary>
	void BuildOnline()
	{
		// Both handlers share one root object.
		GameObject online = Make("OnlineSocialHandler", null, Vector3.zero, typeof(OnlineSocialHandler), typeof(OnlineInterfaceHandler));
		online.GetComponent<OnlineSocialHandler>()._pingAddress = "127.0.0.1";
		GameObject table = EngineHost.Prefab("TableView");
		// The table's camera is a child of the table prefab at local (0, -3, -10), switched to
		// orthographic below.
		GameObject tableCamera = Make("TableCamera", table, new Vector3(0, -3, -10), typeof(Camera));
		tableCamera.camera.orthographic = true;
		CTableView tableView = table.AddComponent<CTableView>();
		tableView._TableViewCam = tableCamera;
		// The cell structures are listed in this order: the score cell from FBCell, then the
		// friend cell, both given the same spacing and size by Cell.
		tableView._CellStructures = new CellDataStruct[] { Cell(FBCell()), Cell(FriendCell()) };
		// The delegate sits on the same table object and points at the CTableView added above.
		FBTableViewDelegate tableDelegate = table.AddComponent<FBTableViewDelegate>();
		tableDelegate._TableView = tableView;
		tableDelegate._StorageName = "FBTableView";
		tableDelegate._OfflineCapability = true;
		// TestOnline is given the table GameObject itself, not its CTableView component.
		Make("TestOnline", null, Vector3.zero, typeof(TestOnline)).GetComponent<TestOnline>()._TableView = table;
	}

	static CellDataStruct Cell(GameObject prefab)
	{
		CellDataStruct cell = new CellDataStruct();
		cell._CellPrefab = prefab;
		// Both cell kinds get 0.1 spacing above and below and a size of 8 by 1.2.
		cell._CellSpacingTop = 0.1f;
		cell._CellSpacingBottom = 0.1f;
		cell._CellSize = new Vector2(8, 1.2f);
		return cell;
	}

	static GameObject FBCell()
	{
		GameObject cell = EngineHost.Prefab("FBCell");
		CFBCell fields = cell.AddComponent<CFBCell>();
		// Text x offsets in the cell are Rank at -3.5, Name at -2 and Score at 1; the picture and
		// frame both sit at x 3, with the frame 0.1 further on z.
		fields._Textfield1 = Text("Name", cell, -2);
		fields._Textfield2 = Text("Score", cell, 1);
		fields._Textfield3 = Text("Rank", cell, -3.5f);
		fields._ImageField1 = Make("Picture", cell, new Vector3(3, 0, 0), typeof(MeshRenderer));
		fields._ImageField2 = Make("Frame", cell, new Vector3(3, 0, 0.1f), typeof(MeshRenderer));
		fields._ImageFieldTexture2 = new Texture2D(8, 8);
		fields._TextField3Color = Color.green;
		return cell;
	}

	static GameObject FriendCell()
	{
		GameObject cell = EngineHost.Prefab("FBFriendCell");
		CFBFriendListCell fields = cell.AddComponent<CFBFriendListCell>();
		fields._Textfield1 = Text("Name", cell, -2);
		fields._Textfield2 = Text("Message", cell, 0);
		fields._ImageField1 = Make("Picture", cell, new Vector3(-3, 0, 0), typeof(MeshRenderer));
		// The two button colliders are scaled 1.5 on x and sit 1.5 apart at x 1 and 2.5, on the
		// opposite side from the picture at x -3.
		Make("AcceptBtn", cell, new Vector3(1, 0, 0), typeof(BoxCollider)).transform.localScale = new Vector3(1.5f, 1, 1);
		Make("InviteBtn", cell, new Vector3(2.5f, 0, 0), typeof(BoxCollider)).transform.localScale = new Vector3(1.5f, 1, 1);
		return cell;
	}

	static TextMesh Text(string name, GameObject cell, float x)
	{
		// Each text is a child at the given x with a MeshRenderer and then a TextMesh; only the
		// TextMesh is returned.
		return Make(name, cell, new Vector3(x, 0, 0), typeof(MeshRenderer), typeof(TextMesh)).GetComponent<TextMesh>();
	}

	/// <summary>A new object under parent (or a root) at a local position, with the given components.</summary>
	static GameObject Make(string name, GameObject parent, Vector3 localPosition, params Type[] components)
	{
		GameObject go = new GameObject(name);
		// The parent is set before the local position because Unity keeps the world position when
		// transform.parent is assigned; setting localPosition first would leave the offset as a
		// world position instead of one relative to the parent.
		if (parent != null)
			go.transform.parent = parent.transform;
		go.transform.localPosition = localPosition;
		// Component types are added in argument order, on top of the Transform that the new
		// GameObject already has.
		foreach (Type type in components)
			go.AddComponent(type);
		return go;
	}
}
