/*
 * Runs the car selection screen. It shows one car object at a time, draws spec bars and price
 * labels with IMGUI, and lets the player browse cars, unlock them with saved cash or start the
 * saved level. Start fills the static per-car tables (four slots each) that OnGUI and the static
 * checkCarUnlock both read, so checkCarUnlock needs Start to have run first or it reads null
 * arrays. Ownership lives in the one-based PlayerPrefs keys "car1" to "car4", and the chosen car's
 * stats are written to PlayerPrefs before a level loads. Dialog buttons reach this class through
 * the events wired in InitializeDialogs, and enableGUI disables the screen while a dialog is open.
 */
using UnityEngine;

public class CarSelectionSceneScript : MonoBehaviour
{
    public GUISkin skin_button_buycash;
    public GUISkin skin_button_buycoins;
    public GUISkin skin_button_next;
    public GUISkin skin_button_prev;
    public GUISkin skin_button_back;
    public GUISkin skin_button_play;
    public GUISkin skin_tapToUnlock;
    public Texture2D box_coins;
    public Texture2D box_cash;
    public Texture2D box_specs;
    public Texture2D bar_steering;
    public Texture2D bar_engine;
    public Texture2D bar_steering_back;
    public Texture2D bar_engine_back;
    public Texture2D bar_suspension_back;
    public Texture2D texture_lockedStrip;
    public Texture2D texture_lock;
    public Texture2D texture_carselect;
    public Texture2D texture_background;
    public GameObject[] cars;
    public static int[] cashValues;
    public static int[] coinValues;
    public static int[] carScoreValues;
    public static int[] carSteerValues;
    public static int[] carEngineValues;
    public static int[] steerValues;
    public static int[] engineValues;
    public static int[] isFourWheelDrive;
    private int currentIndex;
    private int previousIndex;
    private float oldSteerValue;
    private float oldEngineValue;
    private int totalCoins;
    private int totalCash;
    private int dialogIndex;
    private bool isCurrentCarLocked;
    private bool enableGUI;
    private NoCoinsDialog noCoinsDialog;
    private NotEnoughCashDialog notEnoughCashDialog;
    private NotEnoughCoinsDialog notEnoughCoinsDialog;
    private UnlockCarDialog unlockCarDialog;
    private Timer time;
    public GameObject texture_loading;
    public GameObject texture_loading2;
    public AudioClip sound_touch;
    public AudioClip sound_carselect;
    private bool hasNewLevelLoaded = false;
	/// <summary>
	/// Checks the car unlock.
	/// </summary>
	/// <returns>The car unlock.</returns>
	/// <param name="cash">Cash.</param>
	/// <param name="coins">Coins.</param>
	public static string checkCarUnlock (int cash, int coins)
	{
		// Returns the one-based taxi name of the highest-index locked car, checking indexes 3 down
		// to 1, whose price the given cash reaches; otherwise it returns an empty string. Example:
		// cash 45000 with car3 and car4 locked: i=3 needs 50000 and fails, i=2 needs 40000 and
		// passes, giving "taxi3".
		string str = string.Empty;
		// The result keys are reset first because they are only overwritten on a match, so a
		// caller reading them after a miss sees empty or zero values.
		PlayerPrefs.SetString ("checkCarUnlock_Name", string.Empty);
		PlayerPrefs.SetInt ("checkCarUnlock_Cash", 0);
		PlayerPrefs.SetString ("checkCarUnlock_Coins", string.Empty);
		for (int i = 3; i > 0; i--) {
			// A car counts as locked when its "car" key is below 1; a key missing from PlayerPrefs
			// reads as 0.
			if (cash >= cashValues [i] && PlayerPrefs.GetInt ("car" + (i + 1)) < 1) {

				str = "taxi" + (i + 1);
				PlayerPrefs.SetString ("checkCarUnlock_Name", str);
				PlayerPrefs.SetInt ("checkCarUnlock_Cash", cashValues [i]);
				PlayerPrefs.SetInt ("checkCarUnlock_Coins", coinValues [i]);
				PlayerPrefs.SetInt ("checkCarUnlock_car", i + 1);
				PlayerPrefs.SetString ("checkCarUnlock_selected_car", str);
				PlayerPrefs.SetInt ("checkCarUnlock_steer", steerValues [i]);
				PlayerPrefs.SetInt ("checkCarUnlock_engine", engineValues [i]);
				PlayerPrefs.SetInt ("checkCarUnlock_carscore", carScoreValues [i]);
				PlayerPrefs.SetInt ("checkCarUnlock_fourwheeldrive", isFourWheelDrive [i]);
				PlayerPrefs.Save ();
				// Stopping at the first match records only the highest-index affordable locked
				// car.
				break;
			}
		}
		PlayerPrefs.Save ();
		return str;
	}

	/// <summary>
	/// Start this instance.
	/// </summary>
	private void Start ()
	{
		AdmobAd.Instance ().LoadInterstitialAd(true);
		InitializeDialogs ();
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		oldSteerValue = oldEngineValue = 0;
		// The first car is always owned: storing 1 keeps car1 unlocked whatever was saved before.
		PlayerPrefs.SetInt ("car1", 1);
		PlayerPrefs.Save ();
		isCurrentCarLocked = false;
		// The timer's elapsed seconds are the Lerp factor for the spec bars in OnGUI, so the bars
		// finish growing one second after each reset.
		time = (Timer)GameObject.Find ("Timer").GetComponent ("Timer");
		time.Start ();
		// Only the car at currentIndex is active. The first car starts visible and is treated as
		// unlocked.
		for (int i = 0; i < cars.Length; i++) {
			cars [i].SetActive (false);
		}
		cars [0].SetActive (true);
		currentIndex = previousIndex = 0;
		// Every table has four slots and is indexed by currentIndex, so cars may hold at most four
		// entries or OnGUI reads past the table ends.
		int size = 4;
		cashValues = new int[size];
		coinValues = new int[size];
		carScoreValues = new int[size];
		steerValues = new int[size];
		engineValues = new int[size];
		carSteerValues = new int[size];
		carEngineValues = new int[size];
		// These read as 0 when nothing has been saved yet.
		totalCash = PlayerPrefs.GetInt ("cash");
		totalCoins = PlayerPrefs.GetInt ("coins");
		cashValues [0] = 0;
		cashValues [1] = 20000;
		cashValues [2] = 40000;
		cashValues [3] = 50000;
		coinValues [0] = 0;
		coinValues [1] = 600;
		coinValues [2] = 1200;
		steerValues [0] = 20;
		steerValues [1] = 23;
		steerValues [2] = 28;
		steerValues [3] = 29;
		engineValues [0] = 40;
		engineValues [1] = 45;
		engineValues [2] = 55;
		engineValues [3] = 60;
		carScoreValues [0] = 300;
		carScoreValues [1] = 600;
		carScoreValues [2] = 900;
		carScoreValues [3] = 1200;
		// carSteerValues and carEngineValues are only used as percentages of the bar width when
		// drawing; steerValues and engineValues are the stats saved for play.
		carSteerValues [0] = 10;
		carSteerValues [1] = 25;
		carSteerValues [2] = 55;
		carSteerValues [3] = 85;
		carEngineValues [0] = 10;
		carEngineValues [1] = 15;
		carEngineValues [2] = 60;
		carEngineValues [3] = 70;
		// No entries are assigned here, so every slot keeps the int default of 0, as does any
		// other table slot left unset above.
		isFourWheelDrive = new int[size];
		skin_button_play.label.fontSize = (int)Utils.getY (22);
		skin_button_play.label.fontStyle = FontStyle.Normal;
		enableGUI = true;
		// While loading2 is inactive, OnGUI draws the normal screen. Activating it from the Play
		// button makes OnGUI load the level instead.
		texture_loading2.SetActive (false);
	}


	/// <summary>
	/// Initializes the dialogs.
	/// </summary>
	private void InitializeDialogs ()
	{
		// Each dialog draws itself only when OnGUI calls it while its isShown flag is set. The
		// cash dialog's OK button reuses the no-coins Later handler.
		noCoinsDialog = new NoCoinsDialog ();
		noCoinsDialog.NoCoins_Button_Later_OnClick += NoCoins_Button_Later_OnClick;
		noCoinsDialog.NoCoins_Button_Morecoins_OnClick += NoCoins_Button_Morecoins_OnClick;
		notEnoughCashDialog = new NotEnoughCashDialog ();
		notEnoughCashDialog.NoCash_Button_Ok_OnClick += NoCoins_Button_Later_OnClick;
		notEnoughCoinsDialog = new NotEnoughCoinsDialog ();
		unlockCarDialog = new UnlockCarDialog ();
		unlockCarDialog.UnlockCar_Yes_OnClick += UnlockCar_Yes_OnClick;
		unlockCarDialog.UnlockCar_No_OnClick += UnlockCar_No_OnClick;
	}

	/// <summary>
	/// Noes the coins button morecoins on click.
	/// </summary>
	private void NoCoins_Button_Morecoins_OnClick ()
	{
		Play_ButtonClickSound ();
		enableGUI = true;
		texture_loading.SetActive (true);
		// Opens scene index 3 with the loading overlay shown.
		Application.LoadLevel (3);
	}

	/// <summary>
	/// Hides the no coins dialog and enables the GUI again.
	/// </summary>
	private void NoCoins_Button_Later_OnClick ()
	{
		Play_ButtonClickSound ();
		noCoinsDialog.Hide ();
		enableGUI = true;
	}

	/// <summary>
	/// Unlocks the car button yes on click.
	/// </summary>
	private void UnlockCar_Yes_OnClick ()
	{
		Play_ButtonClickSound ();
		// The price is checked against the in-memory cash total read in Start. Example: totalCash
		// 25000 on index 1 (price 20000) unlocks car2 and saves 5000.
		if (totalCash >= cashValues [currentIndex]) {
			PlayerPrefs.SetInt ("car" + (currentIndex + 1), 1);
			isCurrentCarLocked = false;
			unlockCarDialog.Hide ();
			enableGUI = true;
			// Only cash is written back; totalCoins changes in memory only. A negative total is
			// stored as 0.
			totalCash -= cashValues [currentIndex];
			totalCoins -= coinValues [currentIndex];
			PlayerPrefs.SetInt ("cash", totalCash < 0 ? 0 : totalCash);


			PlayerPrefs.Save ();
		} else {
			// With too little cash, the unlock dialog is replaced by the cash dialog. enableGUI
			// stays false, so the screen behind remains disabled.
			unlockCarDialog.Hide ();
			notEnoughCashDialog.Show ();
		}
	}

	/// <summary>
	/// Unlocks the car button no on click.
	/// </summary>
	private void UnlockCar_No_OnClick ()
	{
		Play_ButtonClickSound ();
		unlockCarDialog.Hide ();
		enableGUI = true;
	}

	/// <summary>
	/// Update this instance.
	/// </summary>
	private void Update ()
	{
		// Escape returns to scene index 1, the same target as the back button.
		if (Input.GetKeyDown (KeyCode.Escape)) {			
			texture_loading.SetActive (true);
			Application.LoadLevel (1);
		}
	}

	/// <summary>
	/// Raises the GU event.
	/// </summary>
	private void OnGUI ()
	{
		// The Play button activates texture_loading2 and leaves the load to this branch.
		// hasNewLevelLoaded makes LoadLevel run only once, because OnGUI is called several times
		// per frame.
		if (texture_loading2.activeSelf && !hasNewLevelLoaded) {
			hasNewLevelLoaded = true;
			Application.LoadLevel (PlayerPrefs.GetInt ("level"));
		} else if (!texture_loading2.activeSelf) {
			// Disables every control drawn below while a dialog is open. The dialog branch at the
			// end re-enables input for the dialog it draws.
			GUI.enabled = enableGUI;
			//HUD Drawing
			GUI.DrawTexture (
				new Rect (Utils.getX (20), Utils.getY (140), Utils.getX (bar_steering_back.width), Utils.getY (bar_steering_back.height)), bar_steering_back
			);
			GUI.DrawTexture (
				new Rect (Utils.getX (20), Utils.getY (170), Utils.getX (bar_steering_back.width), Utils.getY (bar_steering_back.height)), bar_engine_back
			);
			GUI.DrawTexture (
				new Rect (Utils.getX (20), Utils.getY (200), Utils.getX (bar_steering_back.width), Utils.getY (bar_steering_back.height)), bar_suspension_back
			);
            
			// Each bar width eases from the previous car's width to this car's target, computed as
			// percentage × scaled bar width / 100, with the timer's seconds as the clamped Lerp
			// factor. Example: carSteerValues 25 with a scaled width of 200 gives a target of 50.
			GUI.DrawTexture (
				new Rect (Utils.getX (98), Utils.getY (142), Mathf.Lerp (oldSteerValue, carSteerValues [currentIndex] * Utils.getX (bar_steering.width) / 100, time.GetElapsedSeconds ()), Utils.getY (bar_steering.height)), bar_steering
			);
			GUI.DrawTexture (
				   new Rect (Utils.getX (110), Utils.getY (172), Mathf.Lerp (oldEngineValue, carEngineValues [currentIndex] * Utils.getX (bar_steering.width) / 100, time.GetElapsedSeconds ()), Utils.getY (bar_steering.height)), bar_steering
			   );
			// The third bar reuses the engine percentage and the previous engine width.
			GUI.DrawTexture (
				   new Rect (Utils.getX (108), Utils.getY (202), Mathf.Lerp (oldEngineValue, carEngineValues [currentIndex] * Utils.getX (bar_steering.width) / 100, time.GetElapsedSeconds ()), Utils.getY (bar_steering.height)), bar_steering
			   );
			if (isCurrentCarLocked) {
				GUI.DrawTexture (
							new Rect (Utils.getX (420), Utils.getY (250), Utils.getX (texture_lockedStrip.width), Utils.getY (texture_lockedStrip.height)), texture_lockedStrip
						);
				GUI.skin = skin_tapToUnlock;
			}
            
			//Car Prev - Next buttons
			if (currentIndex != cars.Length - 1) {
				GUI.skin = skin_button_next;
				if (GUI.Button (
						new Rect (Utils.getX (650), Utils.getY (250), Utils.getX (skin_button_next.button.normal.background.width), Utils.getY (skin_button_next.button.normal.background.height)),
						string.Empty)) {
					Play_ButtonClickSound ();
					
					// The current widths are captured as start values before the index changes, so
					// the bars animate from the old car's widths to the new one's.
					time.reset ();
					oldSteerValue = carSteerValues [currentIndex] * Utils.getX (bar_steering.width) / 100;
					oldEngineValue = carEngineValues [currentIndex] * Utils.getX (bar_steering.width) / 100;
					previousIndex = currentIndex;
					currentIndex++;
					cars [currentIndex].SetActive (true); 
					cars [previousIndex].SetActive (false);

					isCurrentCarLocked = false;
					// A stored 0 or a missing key for the new car marks it as locked.
					if (PlayerPrefs.GetInt ("car" + (currentIndex + 1), 0) == 0)
						isCurrentCarLocked = true;
				}
			}
			if (currentIndex != 0) {
				GUI.skin = skin_button_prev;
				if (GUI.Button (
						new Rect (Utils.getX (220), Utils.getY (250), Utils.getX (skin_button_prev.button.normal.background.width), Utils.getY (skin_button_prev.button.normal.background.height)),
						string.Empty)) {
					Play_ButtonClickSound ();
					
					time.reset ();
					oldSteerValue = carSteerValues [currentIndex] * Utils.getX (bar_steering.width) / 100;
					oldEngineValue = carEngineValues [currentIndex] * Utils.getX (bar_steering.width) / 100;
					previousIndex = currentIndex;
					currentIndex--;
					cars [currentIndex].SetActive (true); 
					cars [previousIndex].SetActive (false);

					isCurrentCarLocked = false;
					if (PlayerPrefs.GetInt ("car" + (currentIndex + 1), 0) == 0)
						isCurrentCarLocked = true;
				}
			}
            
            
            
			GUI.skin = skin_button_back;
			if (GUI.Button (
					new Rect (Utils.getX (50), Screen.height - Utils.getY (45), Utils.getX (skin_button_back.button.normal.background.width), Utils.getY (skin_button_back.button.normal.background.height)),
					string.Empty)) {
				Play_ButtonClickSound ();
				texture_loading.SetActive (true);
				Application.LoadLevel (1);
			}
            
			GUI.skin = skin_button_play;
			if (GUI.Button (
					new Rect (Screen.width - Utils.getX (160), Screen.height - Utils.getY (45), Utils.getX (skin_button_play.button.normal.background.width), Utils.getY (skin_button_play.button.normal.background.height)),
					string.Empty)) {
				Play_ButtonClickSound ();

				// A locked car opens the unlock dialog instead of playing; the dialog handlers set
				// enableGUI back to true.
				if (isCurrentCarLocked) {
					enableGUI = false;
					unlockCarDialog.Show ();
				} else {
					// The chosen car's name and stats are saved before any load so the next scene
					// can read them.
					PlayerPrefs.SetString ("selected_car", cars [currentIndex].name);
					PlayerPrefs.SetInt ("steer", steerValues [currentIndex]);
					PlayerPrefs.SetInt ("engine", engineValues [currentIndex]);
					PlayerPrefs.SetInt ("carscore", carScoreValues [currentIndex]);
					PlayerPrefs.SetInt ("fourwheeldrive", isFourWheelDrive [currentIndex]);
					PlayerPrefs.Save ();
					// When the saved level is 9 or higher, the load is left to the
					// texture_loading2 branch in a later OnGUI call. Lower levels load at once
					// behind texture_loading.
					if (PlayerPrefs.GetInt ("level") >= 9) {
						texture_loading2.SetActive (true);
					} else {
						texture_loading.SetActive (true);
						Application.LoadLevel (PlayerPrefs.GetInt ("level"));
					}
				}
			}
            
			GUI.skin = skin_button_play;
			GUI.Label (new Rect (Screen.width - Utils.getX (140), Utils.getY (70), Utils.getX (200), Utils.getY (150)), totalCash + " $");
			// Shows the price of the car currently displayed.
			GUI.Label (new Rect (Utils.getX (120), Utils.getY (235), Utils.getX (200), Utils.getY (150)), " " + cashValues [currentIndex] + " $");

            
			//Dialog Drawing
			if (noCoinsDialog.isShown)
				noCoinsDialog.OnGUI ();
			else if (notEnoughCashDialog.isShown) {
				// Dialogs are drawn last, so they sit on top, and only the first shown one is
				// drawn in this order. Input is re-enabled for the cash, coins and unlock dialogs,
				// but the no-coins dialog is drawn with the current GUI.enabled state.
				GUI.enabled = true;
				notEnoughCashDialog.OnGUI ();
			} else if (notEnoughCoinsDialog.isShown) {
				GUI.enabled = true;
				notEnoughCoinsDialog.OnGUI ();
			} else if (unlockCarDialog.isShown) {
				GUI.enabled = true;
				unlockCarDialog.OnGUI ();
			}
		}
	}

	/// <summary>
	/// Plaies the button click sound.
	/// </summary>
	private void Play_ButtonClickSound ()
	{
		// Plays through this object's AudioSource. PlayOneShot lets rapid clicks overlap instead
		// of restarting the sound.
		audio.PlayOneShot (sound_touch);
	}
}
