// The game's scenes, built in code as the Unity editor's scene files (not in the project) would hold them.
using System.Reflection;
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// Register sets no slot 3; slots 4 to 23 all share the one Level layout.
	/// </summary>
	public static void Register()
	{
		Engine.scenes[0] = MainMenu;
		Engine.scenes[1] = () => Add<AudioSource>(Add<LevelSelectionSceneScript>(new GameObject("LevelSelection")).gameObject);
		Engine.scenes[2] = CarSelection;
		for (int level = 4; level <= 23; level++)
			Engine.scenes[level] = Level;
		Engine.scenes[24] = LevelSelection3D;
		Engine.scenes[25] = GameOver;
	}

	// A component whose empty asset fields are filled with placeholders named after the field, as the inspector would.
	static T Add<T>(GameObject go) where T : Component
	{
		// Only public instance fields whose declared type is exactly GUISkin, Texture2D or
		// AudioClip, and that are still null after AddComponent, are filled; a field declared as
		// Texture stays null.
		T c = go.AddComponent<T>();
		// Resources.Load caches by type and name, so every component with, say, a Texture2D field
		// named bg shares one blank texture named bg.
		foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
			if (f.GetValue(c) == null && (f.FieldType == typeof(GUISkin) || f.FieldType == typeof(Texture2D) || f.FieldType == typeof(AudioClip)))
				f.SetValue(c, Resources.Load(f.Name, f.FieldType));
		return c;
	}

	static GameObject Make(string name, float x, float y, float z, Transform parent = null, bool active = true)
	{
		GameObject go = new GameObject(name);
		// The parent is set before localPosition, so x, y, z are relative to it; with no parent
		// they are world coordinates.
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, z);
		go.SetActive(active);
		return go;
	}

	static GameObject Box(string name, float x, float y, float z, Vector3 size, Transform parent = null, string tag = "Untagged")
	{
		GameObject go = Make(name, x, y, z, parent);
		// The scale is the collider's extent, centred on the position: size 120 by 60 reaches 60
		// each side in x and 30 in y.
		go.transform.localScale = size;
		go.tag = tag;
		go.AddComponent<BoxCollider>();
		return go;
	}

	static GameObject MainCamera()
	{
		GameObject go = Make("Main Camera", 0, 0, 0);
		go.tag = "MainCamera";
		go.AddComponent<Camera>();
		return go;
	}

	static void MainMenu()
	{
		MainCamera();
		GameObject menu = new GameObject("MainMenu");
		MainMenuSceneScript script = Add<MainMenuSceneScript>(menu);
		Add<AudioSource>(menu);
		Add<AdmobCall>(menu);
		Add<Guid>(menu);
		script.ExitConfirmation = Make("ExitConfirmation", 400, 240, -10);
		// yes sits 250 left and 40 below the dialog at 400, 240, which puts it at world 150, 200,
		// or screen 150, 280 from the top left.
		script.yes = Box("yes", -250, -40, 0, new Vector3(120, 60, 1), script.ExitConfirmation.transform);
		script.no = Box("no", 250, -40, 0, new Vector3(120, 60, 1), script.ExitConfirmation.transform);
		// The dialog is hidden only after yes and no are attached, so it and its buttons start
		// hidden together.
		script.ExitConfirmation.SetActive(false);
		string[] buttons = { "PlayButton", "FeedbackButton", "MoreButton", "TopappsButton" };
		for (int i = 0; i < buttons.Length; i++) {
			// Buttons stack 70 apart from y 330 down: Play 330, Feedback 260, More 190, Topapps
			// 120, all at x 400.
			GameObject button = Box(buttons[i], 400, 330 - i * 70, 0, new Vector3(200, 60, 1));
			Add<Button>(button);
			Add<MultiResGameObject>(button);
		}
	}

	static void CarSelection()
	{
		Add<Timer>(new GameObject("Timer"));
		GameObject go = new GameObject("CarSelection");
		CarSelectionSceneScript script = Add<CarSelectionSceneScript>(go);
		Add<AudioSource>(go);
		script.cars = new GameObject[4];
		// Named taxi1 to taxi4, the form of the taxi1 that Host.Start stores as selected_car.
		for (int i = 0; i < 4; i++)
			Add<CarRotationScript>(script.cars[i] = Make("taxi" + (i + 1), 400, 240, 0));
		script.texture_loading = Make("texture_loading", 400, 240, -10, null, false);
		script.texture_loading2 = Make("texture_loading2", 400, 240, -10, null, false);
		GameObject bg = new GameObject("bg1");
		bg.tag = "bg1";
		Add<GUITexture>(bg);
		Add<CarSelectionSceneMultiresolution>(bg);
	}

	// One layout for the levels 4 to 23: the car drives along +z, y is up; the HUD stands in front of it at screen x, y.
	static void Level()
	{
		Add<Taffic>(MainCamera());
		// Make sets no tag, so Camera.main stays the Main Camera object. This second camera
		// carries the gameplay script and the follow.
		GameObject cam = Make("Camera", 0, 5, -10);
		cam.AddComponent<Camera>();
		GamePlayScript play = Add<GamePlayScript>(cam);
		Add<SmoothFollow>(cam);
		play.Lifebar = Make("Lifebar", 0, 0, 0, null, false);
		Add<TextMesh>(play.Lifebar);
		play.loading = Make("loading", 0, 0, 0, null, false);
		Make("hcamera", 0, 0, 0).AddComponent<Camera>();
		Add<GUITexture>(Make("Label", 0.5f, 1.5f, 0));
		Add<TextMesh>(Make("DisplayTime", 0, 0, 0));
		// Gas and Break sit at y 100 and gear at 220. At z -100 they and the handle are nearer the
		// ray's start at -10000 than the world boxes, so a press there hits them first.
		foreach (string pedal in new[] { "Gas", "Break", "gear" })
			Add<SpriteRenderer>(Box(pedal, 600, pedal == "gear" ? 220 : 100, -100, new Vector3(80, 80, 1)));
		// One steering wheel is shared by all four cars; Rotation turns around its position.
		GameObject handle = Box("handle", 110, 110, -100, new Vector3(160, 160, 1));
		for (int i = 1; i <= 4; i++) {
			GameObject car = Make("taxi" + i, 0, 1, 0);
			car.tag = "Cars";
			Add<Rigidbody>(car);
			// The body box has no Rigidbody of its own, so its collision messages go to the car
			// object that holds one.
			Box("body", 0, 0, 0, new Vector3(2, 1, 4), car.transform, "Collider");
			CarController controller = Add<CarController>(car);
			controller.wheels = new Transform[4];
			controller.tyre = new Transform[4];
			for (int w = 0; w < 4; w++) {
				// Wheels 0 and 1 are the front ones at z 1.5, and 2 and 3 the rear at -1.5; even w
				// is at x -1, odd at +1.
				controller.wheels[w] = Make("wheel" + w, w % 2 == 0 ? -1 : 1, -0.5f, w < 2 ? 1.5f : -1.5f, car.transform).transform;
				Add<WheelCollider>(controller.wheels[w].gameObject);
				controller.tyre[w] = Make("tyre" + w, 0, 0, 0, controller.wheels[w]).transform;
			}
			controller.frdisks = new[] { Make("disk0", 0, 0, 0, controller.wheels[0]).transform, Make("disk1", 0, 0, 0, controller.wheels[1]).transform };
			controller.backlights = Make("backlights", 0, 0, -2, car.transform, false);
			controller.handle = new[] { handle.transform };
			Add<Rotation>(car);
			Add<Detection>(car);
			Add<CollisionDetection>(car);
		}
		Box("Parking", 0, 0.05f, 20, new Vector3(4, 0.1f, 6)).GetComponent<Collider>().isTrigger = true;
		// The ground is 1 thick and centred at -0.5, so its top is at y 0.
		Box("Ground", 0, -0.5f, 0, new Vector3(200, 1, 200), null, "Terrain");
		Add<ColliderScript>(Box("Wall", 10, 1, 10, new Vector3(2, 2, 10)));
		GameObject coin = Make("Coin", 0, 1, 10);
		Add<Animation>(coin);
		GameObject coinChild = Box("coin", 0, 0, 0, Vector3.one, coin.transform);
		coinChild.GetComponent<Collider>().isTrigger = true;
		Add<CoinScript>(coinChild).IsRotate = true;
		Add<Movement>(Box("traffic", -20, 1, 0, new Vector3(2, 1, 4)));
		Box("destroy", -20, 1, 30, new Vector3(4, 2, 1), null, "destroy");
		GameObject light = Make("Light", 0, 10, 0);
		Add<Light>(light);
		Add<Lightcontrol>(light);
	}

	// The 3D level selection: a script of the game that no scene of its flow holds.
	static void LevelSelection3D()
	{
		MainCamera();
		GameObject go = new GameObject("LevelSelection");
		LevelSelectionScript script = Add<LevelSelectionScript>(go);
		Add<AudioSource>(go);
		script.Screen1 = Make("Screen1", 0, 0, 0);
		script.Screen2 = Make("Screen2", 0, 0, 0);
		script.Levels = new Transform[20];
		script.locks = new Transform[20];
		for (int i = 0; i < 20; i++) {
			// Five columns 140 apart from x 120 and two rows, y 330 then 180. Levels 1 to 10 go on
			// Screen1 and 11 to 20 on Screen2 in the same places: Level7 (i 6) lands at 260, 180.
			GameObject level = Box("Level" + (i + 1), 120 + i % 5 * 140, 330 - i % 10 / 5 * 150, 0, new Vector3(100, 100, 1), (i < 10 ? script.Screen1 : script.Screen2).transform);
			script.Levels[i] = level.transform;
			// Each lock sits just in front of its level, at z -1, and starts hidden.
			script.locks[i] = Make("lock" + (i + 1), 0, 0, -1, level.transform, false).transform;
		}
		// Only the first page shows at start, with Left hidden and Right shown.
		script.Screen2.SetActive(false);
		script.Left = Box("Left", 40, 240, 0, new Vector3(60, 60, 1));
		script.Left.SetActive(false);
		script.Right = Box("Right", 760, 240, 0, new Vector3(60, 60, 1));
		script.BackButton = Box("BackButton", 80, 40, 0, new Vector3(120, 60, 1));
		script.LevelLockedMessage = Make("LevelLockedMessage", 400, 240, -10);
		Box("OK", 0, -60, 0, new Vector3(120, 60, 1), script.LevelLockedMessage.transform);
		script.LevelLockedMessage.SetActive(false);
	}

	// The old game-over screen: a script of the game that no scene of its flow holds.
	static void GameOver()
	{
		MainCamera();
		GameObject go = new GameObject("GameOver");
		GameOverScript script = Add<GameOverScript>(go);
		Add<AudioSource>(go);
		script.Crashed = Make("Crashed", 400, 400, 0, null, false);
		script.Timeup = Make("Timeup", 400, 400, 0, null, false);
		script.complete = Make("complete", 400, 400, 0, null, false);
		script.Restart = Box("Restart", 400, 100, 0, new Vector3(120, 60, 1));
		script.Mainmenu = Box("Mainmenu", 200, 100, 0, new Vector3(120, 60, 1));
		script.Next = Box("Next", 600, 100, 0, new Vector3(120, 60, 1));
		foreach (GameObject button in new[] { script.Restart, script.Mainmenu, script.Next })
			button.SetActive(false);
		Add<TextMesh>(script.Earnings = Make("Earnings", 400, 300, 0));
		Add<TextMesh>(script.time = Make("time", 400, 250, 0));
	}
}
