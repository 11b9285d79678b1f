/*
 * Plays the game through Host in xUnit tests. Each test resets the shared Engine, sends its
 * printed lines to a StringWriter, starts a scene by number and feeds the host the text commands a
 * player would give. It then checks the GUI items of the last frame, the active objects, the wheel
 * colliders, PlayerPrefs and the printed lines. Parallel runs are turned off because Engine and
 * GUI keep their state in static fields that every test shares.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the game as a player does: the host's scenes and commands.
public class GameTests
{
	/// <summary>
	/// Engine.Out is pointed at this writer, so every line the engine prints, such as the sound and
	/// vibrate lines and any script exception, collects here for Assert.Contains.
	/// </summary>
	StringWriter output = new StringWriter();

	/// <summary>
	/// xUnit makes a new instance for each test, so this runs before every one: Engine.Reset drops
	/// the objects, prefs, GUI items, input and time the last test left, and Android is the
	/// platform unless the Theory below sets another.
	/// </summary>
	public GameTests()
	{
		Engine.Reset();
		Engine.Out = output;
		Application.platform = RuntimePlatform.Android;
	}

	void Start(int scene, params string[] commands)
	{
		Host.Start(scene);
		Run(commands);
	}

	void Run(params string[] commands)
	{
		foreach (string command in commands)
			Host.Command(command);
	}

	/// <summary>
	/// GUI.items is cleared as each frame's OnGUI pass begins, so this sees only what the last
	/// frame drew; a GUI.Button drawn with a skin is recorded under the skin's name, which is why
	/// buttons are matched by names such as skin_button_play.
	/// </summary>
	static bool Shows(string name)
	{
		return GUI.items.Any(g => g.name == name);
	}

	/// <summary>
	/// GameObject.Find needs the exact name and skips inactive objects, so a hidden or destroyed
	/// object reads as false.
	/// </summary>
	static bool Active(string name)
	{
		return GameObject.Find(name) != null;
	}

	/// <summary>
	/// Throws NullReferenceException when the wheel object is inactive or gone. The assertions
	/// below treat wheels 0 and 1 as the steered pair and 2 and 3 as the only driven pair without
	/// four-wheel drive.
	/// </summary>
	static WheelCollider Wheel(int index)
	{
		return GameObject.Find("wheel" + index).GetComponent<WheelCollider>();
	}

	static string Text(string name)
	{
		return GameObject.Find(name).GetComponent<TextMesh>().text;
	}

	// A level with the help seen and the car chosen, run until the car has started.
	void Drive(int level, string car = "taxi1")
	{
		// The help pref at 1 keeps the first-play help away, and 130 frames pass the start delay:
		// in LevelStartsAfterTheLabelWithHelpOnTheFirstPlay the gas gives no torque at first and
		// -18 after 40 + 90 frames.
		PlayerPrefs.SetInt("help", 1);
		PlayerPrefs.SetString("selected_car", car);
		Start(level, "wait 130");
	}

	[Fact]
	public void MainMenuButtonsAndExitConfirmation()
	{
		Start(0, "tap MoreButton", "tap FeedbackButton", "key Escape", "tap PlayButton");
		Assert.Contains("open https://play.google.com/store/apps/developer?id=Selralor+Teknoloji", output.ToString());
		Assert.Contains("android com.oas.emailcompose.EmailActivity.sendEmail(3D Sports Car Parking", output.ToString());
		Assert.True(Active("ExitConfirmation"));
		// Escape opens the confirmation instead of leaving, and the PlayButton tap after it loads
		// nothing while the confirmation is up.
		Assert.Equal(0, Application.loadedLevel);
		Run("tap no");
		Assert.False(Active("ExitConfirmation"));
		Run("key Escape", "tap yes");
		Assert.True(Engine.quit);
		Start(0, "tap PlayButton");
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void LevelSelectionScrollsAndPlaysUnlockedLevelsOnly()
	{
		Start(1, "drag 400 250 100 250", "release");
		// The drag from x 400 to x 100 shifts the strip by -300, so the level 1 button is expected
		// at 20 - 300 = -280.
		Assert.Equal(20 - 300, GUI.items.First(g => g.name == "1").rect.x);
		Assert.True(Shows("01"));
		Run("drag 100 100 400 100", "release", "tap 2", "tap skin_button_play");
		Assert.True(Shows("Dialog_Level_Locked"));
		Run("tap Button_Ok");
		Assert.False(Shows("Dialog_Level_Locked"));
		Run("tap 1", "tap skin_button_play");
		// Choosing level 1 stores 4; the 3D screen below keeps the same offset, with Level12
		// storing 15.
		Assert.Equal(4, PlayerPrefs.GetInt("level"));
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void LevelSelection3DPagesLocksAndPlays()
	{
		PlayerPrefs.SetInt("levels", 12);
		Start(24, "tap Right");
		Assert.True(Active("Screen2") && !Active("Screen1"));
		Run("tap Left");
		Assert.True(Active("Screen1") && !Active("Screen2"));
		Run("tap Right", "tap Level13");
		Assert.True(Active("LevelLockedMessage"));
		Run("tap OK");
		Assert.False(Active("LevelLockedMessage"));
		Run("tap Level12");
		Assert.Equal(15, PlayerPrefs.GetInt("level"));
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void BackButtonsReturnToThePreviousScreen()
	{
		Start(1, "tap skin_button_back");
		Assert.Equal(0, Application.loadedLevel);
		Start(2, "tap skin_button_back");
		Assert.Equal(1, Application.loadedLevel);
		Start(2, "key Escape");
		Assert.Equal(1, Application.loadedLevel);
		Start(24, "tap BackButton");
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void CarSelectionUnlocksWithCashAndPlaysTheChosenCar()
	{
		PlayerPrefs.SetInt("cash", 30000);
		PlayerPrefs.SetInt("level", 5);
		Start(2, "tap skin_button_next", "wait 30");
		// Within 1 of 25 after 30 frames.
		Assert.Equal(25, GUI.items.First(g => g.name == "bar_steering").rect.width, 1);
		Assert.True(Shows("texture_lockedStrip"));
		Run("tap skin_button_play", "tap Button_No");
		Assert.False(Shows("Dialog_Unlock"));
		Run("tap skin_button_next", "tap skin_button_play", "tap Button_Yes");
		Assert.True(Shows("Dialog_Not_Enough_Cash"));
		Assert.Equal(0, PlayerPrefs.GetInt("car3"));
		Run("tap Button_Ok", "tap skin_button_prev", "tap skin_button_play", "tap Button_Yes");
		Assert.Equal(1, PlayerPrefs.GetInt("car2"));
		// 30000 was too little for car3, while car2 took 20000 of it, leaving 10000.
		Assert.Equal(10000, PlayerPrefs.GetInt("cash"));
		Assert.False(Shows("texture_lockedStrip"));
		Run("tap skin_button_play");
		Assert.Equal("taxi2", PlayerPrefs.GetString("selected_car"));
		Assert.Equal(new[] { 23, 45, 600, 0 }, new[] { "steer", "engine", "carscore", "fourwheeldrive" }.Select(k => PlayerPrefs.GetInt(k)));
		// The scene loaded is the level pref of 5 set at the start.
		Assert.Equal(5, Application.loadedLevel);
	}

	[Fact]
	public void CheckCarUnlockOffersTheDearestAffordableLockedCar()
	{
		Start(2);
		// Besides the name, the call saves the offer's cash and steer in prefs, which the next two
		// lines read back.
		Assert.Equal("taxi3", CarSelectionSceneScript.checkCarUnlock(40000, 0));
		Assert.Equal(40000, PlayerPrefs.GetInt("checkCarUnlock_Cash"));
		Assert.Equal(28, PlayerPrefs.GetInt("checkCarUnlock_steer"));
		PlayerPrefs.SetInt("car3", 1);
		// Once car3 is owned it is passed over and 45000 offers taxi2; 19999 buys no locked car,
		// and the saved name is emptied too.
		Assert.Equal("taxi2", CarSelectionSceneScript.checkCarUnlock(45000, 0));
		Assert.Equal("", CarSelectionSceneScript.checkCarUnlock(19999, 0));
		Assert.Equal("", PlayerPrefs.GetString("checkCarUnlock_Name"));
	}

	[Fact]
	public void LevelStartsAfterTheLabelWithHelpOnTheFirstPlay()
	{
		PlayerPrefs.SetString("selected_car", "taxi1");
		Start(9);
		Assert.True(Shows("help"));
		Assert.Equal("3X", Text("Lifebar"));
		Run("tap button_help_ok", "press Gas");
		Assert.Equal(1, PlayerPrefs.GetInt("help"));
		Assert.False(Shows("help"));
		Assert.Equal(0, Wheel(2).motorTorque);
		Run("release", "wait 40");
		Assert.Equal(0.4f, GameObject.Find("Label").transform.position.y, 2);
		Run("wait 90", "press Gas");
		Assert.Equal(-18, Wheel(2).motorTorque);
		// The label that slid to y 0.4 after 40 frames is at -2 by the time the gas first gives
		// torque.
		Assert.Equal(-2, GameObject.Find("Label").transform.position.y, 2);
		Start(9);
		Assert.False(Shows("help"));
	}

	[Fact]
	public void LivesDependOnTheLevelIndex()
	{
		PlayerPrefs.SetString("selected_car", "taxi1");
		Start(8);
		Assert.False(Active("Lifebar"));
		// Level 16 gives three lives, 17 two and 19 one, while level 8 shows no lifebar at all.
		foreach ((int level, string lives) in new[] { (16, "3X"), (17, "2X"), (19, "1X") }) {
			Start(level);
			Assert.Equal(lives, Text("Lifebar"));
		}
	}

	[Fact]
	public void PedalsGearAndSteeringWheelDriveTheWheels()
	{
		PlayerPrefs.SetInt("engine", 40);
		Drive(4);
		Run("press Gas");
		// An engine pref of 40 gives -24 on the rear wheels, against -18 with no pref; the tapped
		// gear below flips the sign to +24.
		Assert.Equal(new[] { 0f, 0f, -24f, -24f }, Enumerable.Range(0, 4).Select(i => Wheel(i).motorTorque));
		Run("release", "press Break");
		Assert.True(Active("backlights"));
		// Braking lights the backlights, puts 0.07 brake torque on the front wheel and cuts the
		// drive torque, far less than the 0.8 of time-up and pause.
		Assert.Equal(0.07f, Wheel(0).brakeTorque, 3);
		Assert.Equal(0, Wheel(2).motorTorque);
		Run("release", "tap gear", "press Gas");
		Assert.False(Active("backlights"));
		Assert.Equal(24, Wheel(3).motorTorque);
		Run("release", "drag 110 300 190 370", "wait 1");
		// After one held frame both front wheels steer 90 / 27, about 3.33, checked to 2 decimals;
		// after release they return to 0 within a frame.
		Assert.Equal(90 / (270f / 10), Wheel(0).steerAngle, 2);
		Assert.Equal(Wheel(0).steerAngle, Wheel(1).steerAngle);
		Run("release", "wait 1");
		Assert.Equal(0, Wheel(0).steerAngle);
	}

	[Theory]
	[InlineData(RuntimePlatform.Android)]
	[InlineData(RuntimePlatform.WindowsEditor)]
	public void FourWheelDriveAndReverseOnTouchAndMouse(RuntimePlatform platform)
	{
		PlayerPrefs.SetInt("fourwheeldrive", 1);
		Application.platform = platform;
		Drive(4);
		Run("press Gas");
		// Both platforms must give the same torques: -18 on all four wheels, +18 in the other
		// gear, 0 once released.
		Assert.All(Enumerable.Range(0, 4), i => Assert.Equal(-18, Wheel(i).motorTorque));
		Run("release", "tap gear", "press Gas");
		Assert.All(Enumerable.Range(0, 4), i => Assert.Equal(18, Wheel(i).motorTorque));
		Run("release", "wait 1");
		Assert.Equal(0, Wheel(2).motorTorque);
	}

	[Fact]
	public void ParkingWinsTheLevel()
	{
		Drive(4);
		Run("move taxi1 0 1 20", "wait 100");
		Assert.True(Shows("loading2"));
		Assert.True(GameObject.Find("Camera").transform.position.z > 5);
		Run("wait 200");
		Assert.True(Shows("gamecomplete dialog"));
		// Scene 4 keeps its results under index 0 and scene 9 under index 5: winning unlocks a
		// second level and stores three stars, the cash earned and the time.
		Assert.Equal(2, PlayerPrefs.GetInt("levels"));
		Assert.Equal(3, PlayerPrefs.GetInt("level_star0"));
		Assert.Equal(PlayerPrefs.GetInt("cash_level0"), PlayerPrefs.GetInt("cash"));
		Assert.InRange(PlayerPrefs.GetInt("time_level0"), 13, 15);
		Run("tap Button_Next");
		Assert.Equal(5, Application.loadedLevel);
		int cash = PlayerPrefs.GetInt("cash");
		Drive(4);
		// A win after 3000 frames, before time runs out between 3400 and 3500, earns nothing and
		// leaves cash unchanged.
		Run("wait 3000", "move taxi1 0 1 20", "wait 300");
		Assert.Equal(0, PlayerPrefs.GetInt("cash_level0"));
		Assert.Equal(cash, PlayerPrefs.GetInt("cash"));
	}

	// Level 9: best 4 x 18 s, worst 4 x 30 s; three lives; one coin taken.
	[Theory]
	[InlineData(0, 3)]
	[InlineData(2100, 2)]
	[InlineData(2700, 1)]
	public void WinScoreStarsAndCoinBox(int frames, int stars)
	{
		PlayerPrefs.SetInt("carscore", 300);
		Drive(9);
		Run("move taxi1 0 1 10", "wait " + frames, "move taxi1 0 1 20", "wait 300");
		int time = PlayerPrefs.GetInt("time_level5");
		Assert.Equal(stars, PlayerPrefs.GetInt("level_star5"));
		Assert.Equal(stars, PlayerPrefs.GetInt("box_level5"));
		Assert.Equal(stars * 100, PlayerPrefs.GetInt("coins"));
		// With carscore 300 set above, a time of 18 would give (30 - 18) / 60 x 100 = 20, so (600
		// + 20 + 100 + 300) x 10 = 10200.
		Assert.Equal((600 + (int)((30 - time) / 60.0f * 100.0f) + 100 + 300) * 10, PlayerPrefs.GetInt("cash"));
	}

	[Fact]
	public void CrashesCostLivesUntilTheLevelEnds()
	{
		Drive(4);
		Run("move taxi1 10 1 10", "wait 20");
		Assert.False(Shows("gameover dialog"));
		Drive(9);
		for (int crash = 1; crash <= 3; crash++) {
			// Moving away and back makes each pass a fresh collision: the lifebar goes 2X, 1X, 0X
			// and the game-over dialog shows only on the third.
			Run("move taxi1 10 1 10", "move taxi1 0 1 0", "wait 20");
			Assert.Equal(3 - crash + "X", Text("Lifebar"));
			Assert.Equal(crash == 3, Shows("gameover dialog"));
		}
		Assert.Contains("vibrate", output.ToString());
		// The default of -1 makes the 0 prove that the key was written, not just absent.
		Assert.Equal(0, PlayerPrefs.GetInt("cash_level5", -1));
	}

	[Fact]
	public void TimeRunningOutEndsTheLevel()
	{
		Drive(4);
		Run("wait 3400");
		Assert.False(Shows("timeup dialog"));
		Run("wait 100");
		Assert.True(Shows("timeup dialog"));
		Assert.Equal(0.8f, Wheel(2).brakeTorque, 3);
	}

	[Fact]
	public void PauseResumesAndConfirmsRestartAndMainMenu()
	{
		Drive(4);
		Run("tap Button_Pause");
		Assert.True(Shows("Dialog_Pause"));
		Assert.Equal(0.8f, Wheel(0).brakeTorque, 3);
		Run("tap Button_Resume", "press Gas");
		Assert.False(Shows("Dialog_Pause"));
		Assert.Equal(-18, Wheel(2).motorTorque);
		Run("release", "key Escape", "tap Button_Restart");
		Assert.True(Shows("Dialog_Restart"));
		Run("tap Button_No", "tap Button_Menu");
		Assert.True(Shows("Dialog_Exit"));
		Run("tap Button_Yes");
		Assert.Equal(0, Application.loadedLevel);
		Drive(4);
		Run("key Escape", "tap Button_Restart", "tap Button_Yes");
		Assert.Equal(4, Application.loadedLevel);
		// timeSinceLevelLoad counts from the last Engine.Load, so under 1 s shows scene 4 was
		// loaded again, not kept.
		Assert.True(Time.timeSinceLevelLoad < 1);
	}

	[Fact]
	public void CoinsSpinAndAreTakenAndTrafficStopsForTheCar()
	{
		Drive(4);
		Transform coin = GameObject.Find("coin").transform;
		// A Transform starts at Quaternion.identity, whose w is 1, so another w shows the coin has
		// turned during the start frames.
		Assert.NotEqual(1, coin.localRotation.w, 3);
		Run("move taxi1 0 1 10");
		Assert.Contains("sound CoinGrab", output.ToString());
		Assert.Equal("CoinCollisionAnimation", GameObject.Find("Coin").GetComponent<Animation>().playing);
		Run("move taxi1 -20 1 25", "wait 30");
		float z = GameObject.Find("traffic").transform.position.z;
		Run("wait 30");
		// With the car at -20, 1, 25 the traffic holds still for 30 frames, and its script on the
		// main camera reports the road not clear.
		Assert.Equal(z, GameObject.Find("traffic").transform.position.z);
		Assert.False(GameObject.Find("Main Camera").GetComponent<Taffic>().isRoadClear);
		Run("move taxi1 0 1 0", "wait 200");
		Assert.False(Active("traffic"));
		Assert.False(Active("coin"));
	}

	[Fact]
	public void OldGameOverScreenShowsTheSavedResult()
	{
		PlayerPrefs.SetInt("level", 5);
		PlayerPrefs.SetInt("cash_level1", 700);
		PlayerPrefs.SetString("time", "12 sec");
		foreach ((int mode, string shown) in new[] { (1, "complete"), (2, "Crashed"), (3, "Timeup") }) {
			PlayerPrefs.SetInt("LevelcompleteMode", mode);
			Start(25);
			Assert.True(Active(shown) && Active("Restart") && Active("Mainmenu"));
			// Only mode 1, the completed level, offers Next; crashed and time-up show Restart and
			// Mainmenu alone.
			Assert.Equal(mode == 1, Active("Next"));
		}
		Assert.Equal("700", Text("Earnings"));
		Assert.Equal("12 sec", Text("time"));
		Run("tap Mainmenu");
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void ProgressSurvivesARestartOfTheHost()
	{
		// A fresh temporary folder as working directory keeps this run's saved prefs apart from
		// any other.
		string folder = Directory.CreateTempSubdirectory().FullName;
		Directory.SetCurrentDirectory(folder);
		Console.SetIn(new StringReader("wait 130\ntap button_help_ok\nmove taxi1 0 1 20\nwait 300\nquit\n"));
		Host.Main(new[] { "4" });
		int cash = PlayerPrefs.GetInt("cash");
		// Engine.Reset wipes the prefs through PlayerPrefs.DeleteAll, so the cash, levels and help
		// read after the second run, which only quits, must come from what the first run left
		// behind.
		Engine.Reset();
		Console.SetIn(new StringReader("quit\n"));
		Host.Main(new string[0]);
		PlayerPrefs.Open(Path.Combine(folder, "none"));
		Assert.True(cash > 0);
		Assert.Equal(cash, PlayerPrefs.GetInt("cash"));
		Assert.Equal(2, PlayerPrefs.GetInt("levels"));
		Assert.Equal(1, PlayerPrefs.GetInt("help"));
	}
}
