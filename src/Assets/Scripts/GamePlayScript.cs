/*
 * Runs one driving level from start to result screen. Start enables only the saved car, sets up a
 * countdown timer and the lives counter, wires the dialogs' click events, and plays a label
 * animation; when it finishes, f1 and then f2 tell the car the race has begun. Pause, restart and
 * exit go through confirmation dialogs that OnGUI draws each frame. SetGameOverWithCrash turns a
 * crash, finish or timeout into a score, stars, cash and coins saved in PlayerPrefs. Level data is
 * looked up by scene build index minus 4, so the first playable scene is index 4.
 */
using UnityEngine;
using System.Collections;

public class GamePlayScript : MonoBehaviour {
	
	/// <summary>
	/// Only TIMEOVER is named; SetGameOverWithCrash also treats 0 as a crash and 1 as a finish.
	/// </summary>
	public enum enumGameOver { TIMEOVER = 2 }

	public GameGUI gameGUI;

	/// <summary>
	/// TextMesh object that shows the remaining lives as "NX". Start and DecreaseLife write it only
	/// on scenes 9 to 23.
	/// </summary>
	public GameObject Lifebar;

	private GameTimer gameTimer;
	private GameObject prefab_timer;
	private GameObject prefab_game_timer;
	private GUISkin skin_font;
	
	/// <summary>
	/// These flags are static, so other scripts can read them without a reference. Static values
	/// also survive scene reloads, which is why ResetGame clears them.
	/// </summary>
	public static bool isGameOver = false;
	public static bool isGamePaused = false;
	public static bool isCrashed = false;
	
	private GameObject selectedCar;
	private SmoothFollow smoothFollowScript;
	private ArrayList cars_array;
	private int totalcash = 0;
	private int totalcoins = 0;
	private int highscore = 0;
	
	private int level = 0;
	
	private bool isGameStarted = false;
	private int totalCars = 5;
	
	private GamePauseDialog pauseDialog;
	private GameOverDialog gameOverDialog;
	private ConfirmationExitDialog exitDialog;
	private ConfirmationRestartDialog restartDialog;
	
	private control_help help;
	
	/// <summary>
	/// Separate from the Lifebar object. Start switches it off, and OnGUI draws the "x N" label
	/// only while it is active.
	/// </summary>
	private SpritesheetAnimation lifebar;
	
	private Texture2D bg_transparent;
	
	public GameObject loading;

	int count = 0;

	AudioClip sound_ignition;
	AudioClip sound_win;
	AudioClip sound_fail;
	AudioClip sound_star;
	AudioClip sound_touch;
	AudioClip sound_crash;
	AudioClip sound_coinMixer;
	/// <summary>
	/// Static lives count. Start sets it only for scenes 9 to 23, and elsewhere it keeps whatever
	/// value it last had.
	/// </summary>
	public static int life;
	
	int formula;


	/// <summary>
	/// These three arrays each have 20 entries indexed by loadedLevel-4, covering build indices 4
	/// to 23. Times are in seconds and are multiplied by 4 wherever they set the timer or star
	/// limits.
	/// </summary>
	int[] Level_BestTime ;
	int[] Level_WorstTime ;
	int[] CoinDelay_Array ;
	
	/// <summary>
	/// Restores the per-run flags. Cash is reloaded from "cash", which replaces the "score" value
	/// Start read earlier. Start calls this after the timer already exists, so gameTimer must not
	/// be null here.
	/// </summary>
	void ResetGame(){
		isGameOver = false;
		isGamePaused = false;
		isCrashed = false;
		totalcash = PlayerPrefs.GetInt("cash",0);
		totalcoins = 0;
		gameTimer.Resume();
		isGameStarted = false;
	}
	
	private Texture2D levelName;
	
	private GameObject coin;
	private CoinScript coinScript;
	private GameObject label;
	
	// Use this for initialization
	void Start () {
		level = Application.loadedLevel;
		label=GameObject.Find("Label");
		GUITexture TextureLevelText = (GUITexture)label.GetComponent (typeof(GUITexture));
		// The name texture uses level-3, so build index 4 loads "Names/l1". That is one higher
		// than the array index used elsewhere.
		TextureLevelText.texture = (Texture)Resources.Load("Names/l"+(level-3),typeof(Texture2D));
		
		Level_BestTime = new int[20] {15, 18, 20, 23, 18, 18, 25, 20, 26, 19, 34, 42, 30, 42, 42, 32, 23, 28, 44, 34};
		Level_WorstTime = new int[20] {30, 30, 30, 120, 60, 30, 50, 50, 55, 35, 50, 50, 60, 120, 120, 120, 60, 60, 120, 120};
		CoinDelay_Array = new int[20] {10, 10, 10, 10, 10, 17, 20, 17, 18, 15, 23, 21, 20, 21, 30, 35, 18, 20, 27, 27};


		levelName = (Texture2D) Resources.Load("Names/l"+(level-3),typeof(Texture2D));
		
		string name = PlayerPrefs.GetString("selected_car");
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		
		PlayerPrefs.SetFloat("gametime",2000);
		
		sound_ignition = (AudioClip) Resources.Load("Sounds/car1",typeof(AudioClip));
		sound_win = (AudioClip) Resources.Load("Sounds/win",typeof(AudioClip));
		sound_fail = (AudioClip) Resources.Load("Sounds/fail",typeof(AudioClip));
		sound_star = (AudioClip) Resources.Load("Sounds/star",typeof(AudioClip));
		sound_touch = (AudioClip) Resources.Load("Sounds/click",typeof(AudioClip));
		sound_crash = (AudioClip) Resources.Load("Sounds/crash",typeof(AudioClip));
		sound_coinMixer = (AudioClip) Resources.Load("Sounds/coins_mixdown5",typeof(AudioClip));
		// Every car tagged "Cars" whose name differs from the saved selection is deactivated. If
		// no name matches, selectedCar stays null and the next SetActive throws.
		GameObject[] cars = GameObject.FindGameObjectsWithTag("Cars");
		foreach (GameObject car_ in cars){
			if (car_.name == name){
				selectedCar = GameObject.Find (name);
			}else{
				car_.SetActive( false );
			}
		}
		selectedCar.SetActive( true );
		smoothFollowScript = (SmoothFollow) this.transform.gameObject.GetComponent("SmoothFollow");
		smoothFollowScript.SetTarget( selectedCar.transform );
		
		// Adds the AudioSource that all the PlayOneShot calls use through the audio property.
		this.transform.gameObject.AddComponent(typeof(AudioSource));
		
		cars_array = new ArrayList ();
		
		// This value is overwritten by ResetGame a few lines later.
		totalcash = PlayerPrefs.GetInt( "score", 0 );
		totalcoins = 0;

		PlayerPrefs.SetInt("car1",1);

		// These are template objects. Each gets a component added by name, then CreateGameTimer
		// clones it. The templates are deactivated after the clone is made, so only the clone
		// runs.
		prefab_timer = new GameObject("Timer");
		prefab_timer.AddComponent( "Timer" );
		
		prefab_game_timer = new GameObject("GameTimer");
		prefab_game_timer.AddComponent( "GameTimer" );
		
		// The time limit is four times the level's worst time. For example, build index 4 gives
		// 4*30 = 120 seconds.
		gameTimer = CreateGameTimer(4 * Level_WorstTime[level-4]);
		prefab_game_timer.SetActive(false);
		prefab_timer.SetActive(false);
		
		gameGUI = new GameGUI();
		
		help=new control_help();
		// Each dialog raises events and this script handles them. Restart and main-menu handlers
		// are shared between the pause and game-over dialogs, and they check isGameOver to choose
		// their behavior.
		help.Help_Button_Ok_OnClick+= this.Help_Button_Ok_OnClick;
		gameGUI.MainMenu_Button_Pause_OnClick += MainMenu_Button_Pause_OnClick;
		
		gameOverDialog = new GameOverDialog();
		gameOverDialog.Button_Restart_OnClick += Button_Restart_OnClick;
		gameOverDialog.Button_MainMenu_OnClick += Button_MainMenu_OnClick;
		gameOverDialog.Button_Next_OnClick += Button_Next_OnClick;
		gameOverDialog.Audio_Star += Audio_Star;
		
		pauseDialog = new GamePauseDialog();
		pauseDialog.Button_Restart_OnClick += Button_Restart_OnClick;
		pauseDialog.Button_Resume_OnClick += Button_Resume_OnClick;
		pauseDialog.Button_MainMenu_OnClick += Button_MainMenu_OnClick;
		
		exitDialog = new ConfirmationExitDialog();
		exitDialog.Exit_Button_Yes_OnClick += Exit_Button_Yes_OnClick;
		exitDialog.Exit_Button_No_OnClick += Exit_Button_No_OnClick;
		
		restartDialog = new ConfirmationRestartDialog();
		restartDialog.Restart_Button_Yes_OnClick += Restart_Button_Yes_OnClick;
		restartDialog.Restart_Button_No_OnClick += Restart_Button_No_OnClick;
		coin = GameObject.Find("coin");
		coinScript = (CoinScript) coin.GetComponent("CoinScript");
		// The coin object reports its count through Coin_Tick. A count of at least 1 is required
		// for the box rewards in SetGameOverWithCrash.
		coinScript.Coin_Tick += Coin_Tick;

		//--------------------------------
		this.transform.gameObject.AddComponent("SpritesheetAnimation");
		this.lifebar = (SpritesheetAnimation) this.transform.gameObject.GetComponent("SpritesheetAnimation");
		this.lifebar.SetActive(false);

		gameTimer.StartTime();
		
		// The later ifs override the earlier ones. Scenes 9 to 16 get 3 lives, 17 to 18 get 2, and
		// 19 to 23 get 1.
		if(level>8&&level<=23){
			if(level>8){
				life=3;}
			Lifebar.SetActive(true);
			Lifebar.GetComponent<TextMesh>().text=life.ToString()+"X";
			if(level>16){
				life=2;}
			Lifebar.SetActive(true);
			Lifebar.GetComponent<TextMesh>().text=life.ToString()+"X";
			if(level>18){
				life=1;}
			Lifebar.SetActive(true);
			Lifebar.GetComponent<TextMesh>().text=life.ToString()+"X";}
		//--------------------------------
		
		bg_transparent = (Texture2D) Resources.Load("bg_transparent",typeof(Texture2D));
		skin_font = (GUISkin) Resources.Load("GUISkins/Game Play/Button_Menu",typeof(GUISkin));
		
		ResetGame();
		
		this.transform.tag="GamePlay";
		
		// Starts the intro chain. When the label finishes moving in, iTween calls f1 on this
		// object, f1 in turn calls f2, and f2 starts the race.
		iTween.MoveTo(label,iTween.Hash("y",Utils.getX(0.4f),"easetype","easeInOutBack","loopType","none","oncomplete","f1","oncompletetarget",this.transform.gameObject));
		
		skin_font.label.fontSize = (int)(Utils.getY(20));

		// Resize loading
		float loadingposx = loading.transform.localPosition.x * 480 / 800 * Screen.width / Screen.height;
		loading.transform.localPosition = new Vector3( loadingposx, loading.transform.localPosition.y, loading.transform.localPosition.z );
		// On the first play the help panel is shown and the game paused. Help_Button_Ok_OnClick
		// later records the flag and resumes.
		if(PlayerPrefs.GetInt("help",0)==0){
			help.showed();
			PauseGame();
		}
	}
	
	/// <summary>
	/// Called by iTween when the label arrives. It moves the label off-screen after a 2 second
	/// delay and plays the ignition sound. Its own completion calls f2.
	/// </summary>
	public void f1(){
		iTween.MoveTo(label,iTween.Hash("y",Utils.getY(-2),"easetype","easeInOutBack","delay",2f,"oncomplete","f2","oncompletetarget",this.transform.gameObject));
		audio.PlayOneShot( sound_ignition );
	}

	/// <summary>
	/// Lets the car start driving and enables the pause button, which ignores presses until
	/// isGameStarted is true.
	/// </summary>
	void f2(){
		selectedCar.GetComponent("CarController").SendMessage("isGameStarted",true);
		isGameStarted = true;
	}
	void Coin_Tick( int coins ){
		totalcoins = coins;
	}
	void Audio_Star(){
		audio.PlayOneShot( sound_star );
	}
	//-----------Count Life------------
	private bool DecreaseLife(){
		if(level>8&&level<=23){
			if(life>0){
				life--;
				Lifebar.GetComponent<TextMesh>().text=life.ToString()+"X";}
			if(life<=0){
				return true;}}
		return false;}
	//------------------------------------------------------
	private void Help_Button_Ok_OnClick(){
		PlayerPrefs.SetInt("help",1);
		help.notshow();
		ResumeGame();
		// The timer was already started in Start and paused by PauseGame, so it is resumed and
		// then started again here.
		gameTimer.StartTime();
	}
	void Button_Next_OnClick(){
		loading.SetActive( true );
		Play_ButtonClickSound();
		gameOverDialog.Hide();
		Application.LoadLevel( Application.loadedLevel + 1 );
	}
	/// <summary>
	/// After the game is over, restart reloads the scene at once. During play, it swaps the pause
	/// dialog for a confirmation dialog.
	/// </summary>
	void Button_Restart_OnClick(){
		Play_ButtonClickSound();
		
		if( isGameOver ){
			loading.SetActive( true );
			gameOverDialog.Hide();
			gameTimer.Pause();
			StopGameObjects(false);
			Application.LoadLevel( Application.loadedLevel );
		}else{
			restartDialog.Show();
			pauseDialog.Hide();
		}
	}
	void Restart_Button_Yes_OnClick(){
		loading.SetActive( true );
		Play_ButtonClickSound();
		Application.LoadLevel( Application.loadedLevel );
	}
	void Restart_Button_No_OnClick(){
		Play_ButtonClickSound();
		restartDialog.Hide();
		pauseDialog.Show();
	}
	/// <summary>
	/// After the game is over, this goes straight to scene 0. The "rateus" counter is incremented
	/// unless it holds -1, which stops the counting. During play, an exit confirmation is shown
	/// instead.
	/// </summary>
	void Button_MainMenu_OnClick(){
		Play_ButtonClickSound();
		
		if( isGameOver ){
			loading.SetActive( true );
			if(PlayerPrefs.GetInt("rateus",0)!=-1){
				PlayerPrefs.SetInt("rateus",PlayerPrefs.GetInt("rateus",0)+1);
			}
			
			PlayerPrefs.SetInt("ad_flag",2);
			PlayerPrefs.Save();
			Application.LoadLevel( 0 );
		}else{
			exitDialog.Show();
			pauseDialog.Hide();
		}
	}
	void Button_Resume_OnClick(){
		Play_ButtonClickSound();
		
		pauseDialog.Hide();
		isGamePaused = false;
		ResumeGame();
	}
	/// <summary>
	/// Both the on-screen pause button and the Escape key in Update come here.
	/// </summary>
	void MainMenu_Button_Pause_OnClick(){
		if(isGameStarted){
			Play_ButtonClickSound();
			
			pauseDialog.Show();
			isGamePaused = true;
			PauseGame();}
	}
	void Exit_Button_Yes_OnClick(){
		loading.SetActive( true );
		Play_ButtonClickSound();
		if(PlayerPrefs.GetInt("rateus",0)!=-1){
			PlayerPrefs.SetInt("rateus",PlayerPrefs.GetInt("rateus",0)+1);
		}
		
		PlayerPrefs.SetInt("ad_flag",2);
		PlayerPrefs.Save();
		Application.LoadLevel( 0 );
	}
	void Exit_Button_No_OnClick(){
		Play_ButtonClickSound();
		exitDialog.Hide();
		pauseDialog.Show();
	}
	/// <summary>
	/// Pausing stops the timer and sends Pause(true) to the car's Rotation and CarController
	/// components by message. ResumeGame sends Pause(false).
	/// </summary>
	void PauseGame(){
		gameTimer.Pause();
		StopGameObjects(true);
	}
	void ResumeGame(){
		gameTimer.Resume();
		StopGameObjects(false);
	}
	void StopGameObjects(bool stop){
		selectedCar.GetComponent("Rotation").SendMessage("Pause",stop);
		selectedCar.GetComponent("CarController").SendMessage("Pause",stop);
	}
	void RateUs_Button_Sure_OnClick(){
		Play_ButtonClickSound();
	}
	void Button_Continue_OnClick(){
		Play_ButtonClickSound();
	}
	/// <summary>
	/// val is 0 for a crash, 1 for a finish and 2 (TIMEOVER) for a timeout. The score and time are
	/// computed before the branch, so every outcome writes "time", "mm" and "ss".
	/// </summary>
	public void SetGameOverWithCrash( int val ){
		int elapsedTime = gameTimer.GetElapsedTime();
		PlayerPrefs.SetString("time",elapsedTime+" sec");
		// Example: 135 elapsed seconds stores mm=2 and ss=15.
		PlayerPrefs.SetInt("mm",elapsedTime/60);
		PlayerPrefs.SetInt("ss",elapsedTime%60);
		Handheld.Vibrate();
		
		// For example, build index 5 (array index 1, worst time 30) finished in 24 seconds gives
		// score1=200 and score2=(30-24)/60*100=10. Note that score2 uses the unscaled worst time,
		// unlike the timer.
		int score1 = ( Application.loadedLevel - 3 ) * 100;
		float score2 = ( Level_WorstTime[ Application.loadedLevel - 4 ] - elapsedTime ) / 60.0f * 100.0f;
		int scoreExtra = PlayerPrefs.GetInt("carscore");
		
		int[] sumLife = new int[6] {25,50,100,100,100,100};
		
		// Array indices 0 to 4 get no lives bonus. Later levels add 25, 50 or 100 for 1, 2 or 3
		// lives left, and 0 lives also adds 25.
		if (Application.loadedLevel-4 <= 4){
			formula = score1 + (int)score2 + scoreExtra;
		}else{
			if(life > 0){
				formula = score1 + (int)score2 + sumLife[life-1] + scoreExtra;
			}else{
				formula = score1 + (int)score2 + sumLife[0] + scoreExtra;
			}
		}
		// A slow finish can make score2 negative enough to push the total below zero, so it is
		// clamped at 0.
		if( formula < 0 ){ formula = 0; }
		
		bool isInterstitialLoaded = false;
		
		// A crash shakes the camera and costs a life. The game ends only when DecreaseLife reports
		// no lives left; otherwise play continues and no ad is loaded.
		if( val == 0 ){
			audio.PlayOneShot( sound_crash );
			
			iTween.ShakeRotation(this.transform.gameObject,iTween.Hash("x",1f,"y",1f,"time",1f));
			iTween.ShakePosition(this.transform.gameObject,iTween.Hash("x",0.1f,"y",0.1f,"time",0.5f));
			
			bool GameOver=DecreaseLife();
			if(GameOver){
				selectedCar.GetComponent("CarController").SendMessage("stopAllSounds");
				StopGameObjects(true);
				isCrashed = true;
				isGameOver = true;
				gameOverDialog.Show( val, 0 );
				audio.PlayOneShot( sound_fail );
				
				PlayerPrefs.SetInt("cash_level"+(Application.loadedLevel-4),0);
				PlayerPrefs.Save();
				
				isInterstitialLoaded = true;
			}
			
		}else if( val == 1 ){
			StopGameObjects(true);
			
			// The cash reward is ten times the score. For example, a formula of 210 adds 2100.
			PlayerPrefs.SetInt( "cash", PlayerPrefs.GetInt( "cash" ) + formula*10);
			
			// Unlocks the next level only when this level was the highest one reached. "levels"
			// stores the 1-based number of the next level.
			if( PlayerPrefs.GetInt("levels", 1) <= Application.loadedLevel - 3 ){
				PlayerPrefs.SetInt( "levels", Application.loadedLevel - 3 + 1 );
			}
			
			PlayerPrefs.SetInt("cash_level"+(Application.loadedLevel-4),formula*10);
			PlayerPrefs.Save();
			
			isGameOver = true;
			isCrashed = false;
			
			// Star limits use the scaled times. For array index 0 these are best 60 and worst 120,
			// so the middle is 60+(120-60)/2=90. A finish of 60 or less gets 3 stars, 90 or less
			// gets 2, and slower gets 1.
			int Level_BestScore = 4*Level_BestTime[level-4];
			int Level_WorstScore = 4*Level_WorstTime[level-4];
			
			// A value of -1 means no time has been recorded yet. The first finish stores its time,
			// and later finishes replace it only when they are faster.
			if(PlayerPrefs.GetInt("time_level"+(Application.loadedLevel-4),-1) == -1){
				PlayerPrefs.SetInt("time_level"+(Application.loadedLevel-4),elapsedTime);
				PlayerPrefs.Save();
			}
			
			if( elapsedTime < PlayerPrefs.GetInt("time_level"+(Application.loadedLevel-4),0) ){
				PlayerPrefs.SetInt("time_level"+(Application.loadedLevel-4),elapsedTime);
				PlayerPrefs.Save();
			}
			
			if( elapsedTime <= Level_BestScore ){
				gameOverDialog.Show( val, 3 );
				// A box reward needs array index 5 or above and at least one coin collected. It
				// pays only when this tier is higher than the one stored. The full tier amount is
				// added to "coins", so going from 1 to 3 stars adds 300.
				if(level-4>=5&&PlayerPrefs.GetInt("box_level"+(Application.loadedLevel-4),0)<3&&totalcoins>=1){
					PlayerPrefs.SetInt("box_level"+(Application.loadedLevel-4),3);
					PlayerPrefs.SetInt("coins_level"+(Application.loadedLevel-4),300);
					PlayerPrefs.SetInt("coins",PlayerPrefs.GetInt("coins")+300);}
				if((PlayerPrefs.GetInt("level_star"+(Application.loadedLevel-4),0)<3)){
					PlayerPrefs.SetInt("level_star"+(Application.loadedLevel-4),3);}
			}else if( elapsedTime <= Level_BestScore + (Level_WorstScore-Level_BestScore)/2 ){
				gameOverDialog.Show( val, 2 );
				if(level-4>=5&&PlayerPrefs.GetInt("box_level"+(Application.loadedLevel-4),0)<2&&totalcoins>=1){
					PlayerPrefs.SetInt("box_level"+(Application.loadedLevel-4),2);
					PlayerPrefs.SetInt("coins_level"+(Application.loadedLevel-4),200);
					PlayerPrefs.SetInt("coins",PlayerPrefs.GetInt("coins")+200);}
				if( (PlayerPrefs.GetInt("level_star"+(Application.loadedLevel-4),0)<2)){
					PlayerPrefs.SetInt("level_star"+(Application.loadedLevel-4),2);}
			}else if( elapsedTime > Level_BestScore + (Level_WorstScore-Level_BestScore)/2 ){
				gameOverDialog.Show( val, 1 );
				if(level-4>=5&&PlayerPrefs.GetInt("box_level"+(Application.loadedLevel-4),0)<1&&totalcoins>=1){
					PlayerPrefs.SetInt("box_level"+(Application.loadedLevel-4),1);
					PlayerPrefs.SetInt("coins_level"+(Application.loadedLevel-4),100);
					PlayerPrefs.SetInt("coins",PlayerPrefs.GetInt("coins")+100);}
				if( (PlayerPrefs.GetInt("level_star"+(Application.loadedLevel-4),0)<2)){
					PlayerPrefs.SetInt("level_star"+(Application.loadedLevel-4),1);}
			}
			
			selectedCar.GetComponent("CarController").SendMessage("stopAllSounds");
			
			PlayerPrefs.Save();
			
			isInterstitialLoaded = true;
			audio.PlayOneShot( sound_win );
			
		}else if( val == (int)enumGameOver.TIMEOVER ){ 
			PlayerPrefs.SetInt("cash_level"+(Application.loadedLevel-4),0);
			PlayerPrefs.Save();
			
			audio.PlayOneShot( sound_fail );
			StopGameObjects(true);
			gameOverDialog.Show( val, 0 );
			selectedCar.GetComponent("CarController").SendMessage("stopAllSounds");
			
			isInterstitialLoaded = true;
		}
		
		// Set for a crash that ends the game, for a finish and for a timeout.
		if( isInterstitialLoaded){
			AdmobAd.Instance().LoadInterstitialAd(false);
		}
		
		PlayerPrefs.Save();
	}
	
	void Update () {
		// The game-over dialog is updated every frame while it is shown. Escape pauses the game
		// only while it is not over.
		if( gameOverDialog.isShown ){
			gameOverDialog.Update();
		}
		
		if (!GamePlayScript.isGameOver) {
			// Goback
			if (Input.GetKeyDown(KeyCode.Escape)) {
				MainMenu_Button_Pause_OnClick();
			}
		}
	}
	
	private Timer CreateTimer( int delay_ ){
		GameObject prefab = (GameObject) Instantiate( prefab_timer, Vector3.zero, Quaternion.identity );
		Timer timer = (Timer) prefab.GetComponent("Timer");
		timer.SetTimeDuration( delay_ );
		return timer;
	}
	/// <summary>
	/// Clones the template made in Start and sets its duration. CreateTimer does the same for the
	/// plain Timer template.
	/// </summary>
	private GameTimer CreateGameTimer( int delay_ ){
		GameObject prefab = (GameObject) Instantiate( prefab_game_timer, Vector3.zero, Quaternion.identity );
		GameTimer gameTimer = (GameTimer) prefab.GetComponent("GameTimer");
		gameTimer.SetTimeDuration( delay_ );
		return gameTimer;
	}
	
	
	private Texture2D texture_dialog_carUnlock;
	private Texture2D texture_dialog_carHint;
	private Texture2D texture_Bike;
	private Texture2D texture_dialog_sureUnlock;
	private Texture2D texture_dialog_useit;
	
	private GUISkin button_Ok;
	private GUISkin button_Dismiss;
	private GUISkin button_UnlockIt;
	private GUISkin button_GetIt;
	private GUISkin button_UseIt;
	private GUISkin button_Later;
	private GUISkin skin_font_hint;
	
	private int unlockedCash;
	private int unlockedCoins;
	private string unlockedName;
	
	private int showUnlockDialog=0;
	private bool showHintDialog=false;
	
	private UnlockCarDialog unlockCarDialog;

	/// <summary>
	/// Draws the game GUI first. Each open dialog then gets a full-screen translucent backdrop
	/// before drawing itself. If several are open, they stack in the order written here.
	/// </summary>
	void OnGUI(){
		//Game UI
		gameGUI.OnGUI();
		GUI.skin = skin_font;
		if(lifebar.IsActive()){
			GUI.Label(new Rect( Utils.getX(630) , Utils.getY(57) , 200 , 100 ), "x "+life);}
		
		GUI.depth = 1;
		
		if( gameOverDialog.isShown ){ 
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), bg_transparent);
			gameOverDialog.OnGUI(); 
		}
		if( pauseDialog.isShown ){ 
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), bg_transparent);
			pauseDialog.OnGUI(); 
		}
		if( exitDialog.isShown ){ 
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), bg_transparent);
			exitDialog.OnGUI(); 
		}
		if( restartDialog.isShown ){ 
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), bg_transparent);
			restartDialog.OnGUI(); 
		}
		
		if(help.isshow){
			help.OnGUI();
		}
		
		if(unlockCarDialog!=null){
			if(unlockCarDialog.isShown){
				unlockCarDialog.OnGUI();
			}
		}
		
		if(showHintDialog){
			GUI_CarHint();
		}
	}
	
	/// <summary>
	/// Picks a vehicle hint by comparing the last character of the selected car's name, read as a
	/// digit, with the array index. The local level here shadows the field. A name not ending in a
	/// digit makes int.Parse throw.
	/// </summary>
	void LoadHintDialog(){
		texture_Bike=null;
		skin_font_hint = (GUISkin) Resources.Load("GUISkins/Hint/Skin_Font",typeof(GUISkin));
		skin_font_hint.label.fontSize = (int) Utils.getX(20);
		
		int level=Application.loadedLevel-4;
		
		string selcar=selectedCar.name;
		
		int setcarlock=int.Parse( selcar[ selcar.Length - 1 ].ToString() );
		// Checked in order, so the third branch runs only for car digit 3 on index 17 or above.
		// Car digits 0 to 2 above index 9 take the second branch. Example: "car1" on index 7 loads
		// bus2.
		if(setcarlock<2&&level>4&&level<=9){
				texture_Bike = (Texture2D)Resources.Load("Help/bus2",typeof(Texture2D));
				showHintDialog = true;
		}else if(setcarlock<3&&level>9){
				texture_Bike = (Texture2D)Resources.Load("Help/bus3",typeof(Texture2D));
				showHintDialog = true;
		}else if(setcarlock<4&&level>16){
				texture_Bike = (Texture2D)Resources.Load("Help/bus4",typeof(Texture2D));
				showHintDialog = true;
		}
			
		if (showHintDialog){
			button_Ok = (GUISkin)Resources.Load("GUISkins/Hint/CarHint/Button_Ok",typeof(GUISkin));
			button_GetIt = (GUISkin)Resources.Load("GUISkins/Hint/CarHint/Button_GetIt",typeof(GUISkin));
			
			texture_dialog_carHint = (Texture2D)Resources.Load("Help/dialog_can_hint",typeof(Texture2D));
			
			PauseGame();
			PlayerPrefs.SetInt( "level_play_count" + this.level, 0 );
		}else{
			// With no hint to show, the label is placed and animated again, and its completion
			// runs f1 and then f2.
			PauseGame();
			float label_x = 0.2f;
			label.transform.localPosition = new Vector3( label_x, label.transform.localPosition.y, label.transform.localPosition.z );
			iTween.MoveTo(label,iTween.Hash("x",Utils.getX(label_x),"easetype","easeInOutBack","loopType","none","oncomplete","f1","oncompletetarget",this.transform.gameObject));
		}
	}
	
	/// <summary>
	/// Asks CarSelectionSceneScript for a car that current cash and coins can buy. An empty name
	/// skips the dialog and loads the next scene. Otherwise the car's details are read from the
	/// PlayerPrefs keys prefixed "checkCarUnlock_".
	/// </summary>
	void loadCarUnlockDialog() {
		
		if((unlockedName = CarSelectionSceneScript.checkCarUnlock(PlayerPrefs.GetInt("cash"),PlayerPrefs.GetInt("coins"))) != string.Empty) {
			showUnlockDialog=1;
			texture_dialog_carUnlock = (Texture2D)Resources.Load("Help/dialog_can_unlock",typeof(Texture2D));
			texture_dialog_useit = (Texture2D)Resources.Load("Help/dialog_useit",typeof(Texture2D));
			
			button_UnlockIt = (GUISkin)Resources.Load("GUISkins/Hint/CarUnlock/Button_UnlockIt",typeof(GUISkin));
			button_Dismiss = (GUISkin)Resources.Load("GUISkins/Hint/CarUnlock/Button_Dismiss",typeof(GUISkin));
			button_UseIt = (GUISkin)Resources.Load("GUISkins/Hint/CarUnlock/Button_UseIt",typeof(GUISkin));
			button_Later = (GUISkin)Resources.Load("GUISkins/Hint/CarUnlock/Button_Later",typeof(GUISkin));
			
			texture_Bike = (Texture2D)Resources.Load("Help/" + PlayerPrefs.GetString("checkCarUnlock_Name") ,typeof(Texture2D));
			unlockedCash = PlayerPrefs.GetInt("checkCarUnlock_Cash");
			unlockedCoins = PlayerPrefs.GetInt("checkCarUnlock_Coins");
			
			unlockCarDialog = new UnlockCarDialog();
			unlockCarDialog.UnlockCar_Yes_OnClick += UnlockCar_Yes_OnClick;
			unlockCarDialog.UnlockCar_No_OnClick += UnlockCar_No_OnClick;
		}else{
			Application.LoadLevel(Application.loadedLevel+1);
		}
	}
	
	/// <summary>
	/// Deducts the price and clamps each balance at zero. For example, cash 500 against a price of
	/// 800 stores 0. It then switches GUI_CarUnlock to its second view.
	/// </summary>
	public void UnlockCar_Yes_OnClick(){
		audio.PlayOneShot( sound_coinMixer );
		PlayerPrefs.SetInt(unlockedName,1);
		totalcash = PlayerPrefs.GetInt("cash") - unlockedCash; 
		totalcoins = PlayerPrefs.GetInt("coins") - unlockedCoins; 
		PlayerPrefs.SetInt("cash",(totalcash < 0) ? (totalcash = 0) : totalcash);
		PlayerPrefs.SetInt("coins",(totalcoins < 0) ?  (totalcoins = 0) : totalcoins);
		
		PlayerPrefs.SetInt("car"+PlayerPrefs.GetInt("checkCarUnlock_car"),1);
		showUnlockDialog=2;
		PlayerPrefs.Save();
		unlockCarDialog.Hide();
	}
	
	public void UnlockCar_No_OnClick(){
		unlockCarDialog.Hide();
		Play_ButtonClickSound();
	}
	
	/// <summary>
	/// Centers the dialog. View 1 offers unlock or dismiss and shows the price. View 2 offers to
	/// use the new car: it copies the checkCarUnlock_ settings into the active car keys and loads
	/// the next scene. Dismiss in either view also loads the next scene.
	/// </summary>
	void GUI_CarUnlock(){
		float positionX = Screen.width/2 - Utils.getX(texture_dialog_carUnlock.width)/2;
		float positionY = Screen.height/2 - Utils.getY(texture_dialog_carUnlock.height)/2;
		
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), bg_transparent);
		
		if(showUnlockDialog==1){
			GUI.DrawTexture(new Rect(positionX,positionY,Utils.getX(texture_dialog_carUnlock.width), Utils.getY(texture_dialog_carUnlock.height)), texture_dialog_carUnlock);
			GUI.DrawTexture(new Rect(positionX+Utils.getX(30),positionY+Utils.getY(70), Utils.getX(texture_Bike.width), Utils.getY(texture_Bike.height)), texture_Bike);
			
			GUI.skin = button_Dismiss;
			if(GUI.Button(new Rect(positionX+Utils.getX(240), positionY+Utils.getY(210) , Utils.getX(button_Dismiss.button.active.background.width), Utils.getY(button_Dismiss.button.active.background.height)), string.Empty)){
				Play_ButtonClickSound();
				Application.LoadLevel(Application.loadedLevel+1);
			}
			GUI.skin = button_UnlockIt;
			if(GUI.Button(new Rect(positionX+Utils.getX(70), positionY+Utils.getY(210) , Utils.getX(button_UnlockIt.button.active.background.width), Utils.getY(button_UnlockIt.button.active.background.height)), string.Empty)){
				Play_ButtonClickSound();
				showHintDialog = false;
				unlockCarDialog.Show();
			}
			GUI.skin = skin_font_hint;
			GUI.Label(new Rect( positionX+Utils.getX(280) , positionY+Utils.getY(80) , 200 , 100 ), unlockedCash+(string.Empty));  
			GUI.Label(new Rect( positionX+Utils.getX(280) , positionY+Utils.getY(130) , 200 , 100 ), unlockedCoins+(string.Empty));
		}else if(showUnlockDialog==2){
			GUI.DrawTexture(new Rect(positionX,positionY,Utils.getX(texture_dialog_useit.width), Utils.getY(texture_dialog_useit.height)), texture_dialog_useit);
			
			GUI.skin = button_Dismiss;
			if(GUI.Button(new Rect(positionX+Utils.getX(240), positionY+Utils.getY(210) , Utils.getX(button_Dismiss.button.active.background.width), Utils.getY(button_Dismiss.button.active.background.height)), string.Empty)){
				Play_ButtonClickSound();
				Application.LoadLevel(Application.loadedLevel+1);
			}
			GUI.skin = button_UseIt;
			if(GUI.Button(new Rect(positionX+Utils.getX(70), positionY+Utils.getY(210) , Utils.getX(button_UnlockIt.button.active.background.width), Utils.getY(button_UnlockIt.button.active.background.height)), string.Empty)){
				Play_ButtonClickSound();
				showHintDialog = false;
				Debug.Log(PlayerPrefs.GetInt("checkCarUnlock_car"));
				PlayerPrefs.SetString("selected_car",PlayerPrefs.GetString("checkCarUnlock_selected_car") );
				PlayerPrefs.SetInt("steer",PlayerPrefs.GetInt("checkCarUnlock_steer"));
				PlayerPrefs.SetInt("engine",PlayerPrefs.GetInt("checkCarUnlock_engine"));
				PlayerPrefs.SetInt("carscore",PlayerPrefs.GetInt("checkCarUnlock_carscore"));
				PlayerPrefs.SetInt("fourwheeldrive",PlayerPrefs.GetInt("checkCarUnlock_fourwheeldrive"));
				PlayerPrefs.Save();
				Application.LoadLevel(Application.loadedLevel+1);
			}
		}
	}
	
	void GUI_CarHint(){
		float positionX = Screen.width/2 - Utils.getX(texture_dialog_carHint.width)/2;
		float positionY = Screen.height/2 - Utils.getY(texture_dialog_carHint.height)/2;
		
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), bg_transparent);
		
		GUI.DrawTexture(new Rect(positionX,positionY,Utils.getX(texture_dialog_carHint.width), Utils.getY(texture_dialog_carHint.height)), texture_dialog_carHint);
		GUI.DrawTexture(new Rect(positionX+Utils.getX(40),positionY+Utils.getY(80), Utils.getX(texture_Bike.width), Utils.getY(texture_Bike.height)), texture_Bike);
		
		GUI.skin = button_Ok;
		// The OK button clears both dialog flags and replays the label animation. Through f1 and
		// f2 this starts the race again.
		if(GUI.Button(new Rect(Screen.width/2 - Utils.getX(button_Ok.button.active.background.width)/2, positionY+Utils.getY(200) , Utils.getX(button_Ok.button.active.background.width), Utils.getY(button_Ok.button.active.background.height)), string.Empty)){
			Play_ButtonClickSound();
			showHintDialog=false;
			showUnlockDialog=0;
			 
			float label_x = 0.2f;
			iTween.MoveTo(label,iTween.Hash("x",Utils.getX(label_x),"easetype","easeInOutBack","loopType","none","oncomplete","f1","oncompletetarget",this.transform.gameObject));
		}
	}
	
	void Play_ButtonClickSound(){
		audio.PlayOneShot( sound_touch );
	}
}
