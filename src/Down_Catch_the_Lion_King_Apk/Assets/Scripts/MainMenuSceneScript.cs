/*
 * Runs the main menu. Start requests an interstitial ad, picks the music and sound button images
 * from the stored preferences, writes the ads setting, and subscribes touch handlers on the Play,
 * Feedback and More buttons. Update raycasts under the mouse to handle the exit confirmation's yes
 * and no objects. Escape opens that confirmation and raises the static disableButtons flag. Play
 * loads scene 1, Feedback calls a Java email activity through the Android bridge, and More opens a
 * store page.
 */
using UnityEngine;

public class MainMenuSceneScript : MonoBehaviour
{
	RateUsDialog rateusDialog;
	public Texture2D background_mainMenu;
	public Texture2D mainMenu_logo;
	public GUISkin skin_mainmenu_music;
	public GUISkin skin_mainmenu_sound;
	public GUISkin skin_mainmenu_play;
	public GUISkin skin_mainmenu_coinshop;
	public GUISkin skin_mainmenu_help;
	public GUISkin skin_mainmenu_more;
	public GUISkin skin_mainmenu_topapps;
	public GUISkin skin_mainmenu_feedback;
    private bool trig =false;
	private float time;
	public AudioClip sound_touch;
	public Texture2D light1 ;
    GameObject PlayButton;
    GameObject FeedbackButton;
    GameObject MoreButton;
    GameObject TopappsButton;
	public GameObject ExitConfirmation ;
	public GameObject yes ;
	public GameObject no;
	/// <summary>
	/// Static, so it is shared across instances. It is true while the exit confirmation is open and
	/// is cleared by no or by the rate dialog's Later.
	/// </summary>
	public static bool disableButtons = false ;
    Ray ray;
    RaycastHit hit ;
    void OnApplicationQuit()
    {
    }
    void UnlockAll()
    {
        // Sets levels to 20, the full count, then flags car1 to car4 and saves.
        PlayerPrefs.SetInt("levels",20);
        for (int i = 1; i <= 4; i++) //unlock all cars
        {
            PlayerPrefs.SetInt("car" + i, 1);
        }
        PlayerPrefs.SetInt("unlock_all",1);
        PlayerPrefs.Save();
    }
	void Start () 
	{

		AdmobAd.Instance().LoadInterstitialAd(false);
		disableButtons = false ;

		Screen.orientation = ScreenOrientation.LandscapeRight;
		rateusDialog = null;
        // Music and sound default to on (1) when the key is missing. The two toggles use the same
        // pair of images with opposite meanings.
        if(PlayerPrefs.GetInt("music",1)==1)
        {
            skin_mainmenu_music.button.normal.background = (Texture2D)Resources.Load (" MainMenu/sound1", typeof(Texture2D));
            skin_mainmenu_music.button.active.background = (Texture2D)Resources.Load (" MainMenu/sound1", typeof(Texture2D));
        }else{
            skin_mainmenu_music.button.normal.background = (Texture2D)Resources.Load ("Score Board/score_sound1", typeof(Texture2D));
            skin_mainmenu_music.button.active.background = (Texture2D)Resources.Load ("Score Board/score_sound1", typeof(Texture2D));
        }
        if(PlayerPrefs.GetInt("sound",1)==1)
        {
            skin_mainmenu_sound.button.normal.background = (Texture2D)Resources.Load ("Score Board/score_sound1", typeof(Texture2D));
            skin_mainmenu_sound.button.active.background = (Texture2D)Resources.Load ("Score Board/score_sound1", typeof(Texture2D));
        }else{
            skin_mainmenu_sound.button.normal.background = (Texture2D)Resources.Load (" MainMenu/sound1", typeof(Texture2D));
            skin_mainmenu_sound.button.active.background = (Texture2D)Resources.Load (" MainMenu/sound1", typeof(Texture2D));
        }

        // Runs each time the menu starts, so ads reads 1 after this scene loads.
        PlayerPrefs.SetInt("ads", 1);//add remover default setting
        PlayerPrefs.Save();

		/*buttons in game didnt work so re-subscribed all buttons manually*/
		
		GameObject.Find ("PlayButton").GetComponent<Button>().TouchDown_Click_Event += Play_ButtonClick;
		// GameObject.Find returns null for a missing name, and the chained GetComponent call would
		// then throw.
		GameObject.Find ("FeedbackButton").GetComponent<Button>().TouchDown_Click_Event += Feedback_ButtonClick;
		GameObject.Find ("MoreButton").GetComponent<Button>().TouchDown_Click_Event += More_ButtonClick;
	
        PlayButton = GameObject.Find("PlayButton");
        FeedbackButton = GameObject.Find("FeedbackButton");
        MoreButton = GameObject.Find("MoreButton");
        TopappsButton = GameObject.Find("TopappsButton");
        
	}
    public void f1()
	{
		// Rocks the play button to 10 degrees around z and back over 2 seconds, looping with
		// ping-pong.
		iTween.RotateTo(PlayButton.transform.gameObject, iTween.Hash("rotation",new Vector3(0,0,10),"time",2f,"easetype",iTween.EaseType.easeInOutBounce,"looptype",iTween.LoopType.pingPong));
	}
	//provided all methods for buttons here , firstly thought of call them from design, but for future changes the button methods must be called here
	
	private void Play_ButtonClick()
	{
		Play_ButtonClickSound();
		Application.LoadLevel(1);	
	}
	
	private void Feedback_ButtonClick()
	{
		Play_ButtonClickSound();
        // AndroidJavaClass needs the Android runtime to reach the Java class.
        AndroidJavaClass ejc = new AndroidJavaClass("com.oas.emailcompose.EmailActivity");
	  AndroidJavaObject playerInstance = ejc.CallStatic<AndroidJavaObject>("instance");
        playerInstance.Call("sendEmail","3D Sports Car Parking","com.selralor.sport.car.parking"," 2, 1.1 ","feedback@mail.example"); 
	}
	
	private void More_ButtonClick()
	{
		Play_ButtonClickSound();
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Selralor+Teknoloji");
	}
	
	private void Store_ButtonClick()
	{
		Play_ButtonClickSound();
		Application.LoadLevel (3);
	}
	
	private void Topapps_ButtonClick()
	{
		Play_ButtonClickSound();
	}
	
	void Update()
	{
	    ray = Camera.main.ScreenPointToRay (Input.mousePosition);
		if (Physics.Raycast (ray, out hit)) 
		{
			if (Input.GetMouseButtonDown (0)){
				// Both checks use the same hit and run only when the click lands on a collider.
				if(hit.collider.gameObject == yes)
				{
					audio.PlayOneShot(sound_touch);
				  	Application.Quit();
					
				}
				 if(hit.collider.gameObject == no)
				{
					disableButtons = false ;
					audio.PlayOneShot(sound_touch);
					ExitConfirmation.SetActive(false);
				}
			}
		}

	
		// Escape is the Android back key. Pressing it while the dialog is open just shows it
		// again.
		if(Input.GetKeyDown(KeyCode.Escape)) //if android back button is pressed
		{

			ExitConfirmation.SetActive(true);
			disableButtons = true ;
		}
		
		if(Input.GetKeyUp(KeyCode.Escape) && Application.platform == RuntimePlatform.Android)
		{
            
		}

	}
	
	
	void OnGUI()
	{

		// rateusDialog starts null in Start, so this draws nothing until a dialog is assigned.
		if(rateusDialog != null && rateusDialog.isShown)
			GUI.enabled = false;

		if(rateusDialog != null && rateusDialog.isShown)
		{
			GUI.enabled = true;
			rateusDialog.OnGUI();
		}
	}
	void Play_ButtonClickSound()
	{
		audio.PlayOneShot(sound_touch);
	}
	
	void RateUs_Button_Sure_OnClick()
	{
		
	}
	
	void RateUs_Button_Later_OnClick()
	{
		rateusDialog.Hide();
		Play_ButtonClickSound();
		disableButtons = false ;
		
       
	}
}
