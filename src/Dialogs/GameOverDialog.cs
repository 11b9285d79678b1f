/*
 * Draws the end-of-level dialog with Unity's immediate-mode GUI and raises events when its buttons
 * are clicked. Show picks the dialog texture from the crash code and records how many stars were
 * earned. Update runs once per frame and releases one star every half second by setting showstar.
 * OnGUI sees that flag, plays the star sound, adds to the count of drawn stars, then clears the
 * flag. OnGUI invokes the click events and Audio_Star directly, so the owner is expected to attach
 * handlers before showing the dialog.
 */
using UnityEngine;

public class GameOverDialog
{
	public delegate void OnClickEvent();
	public event OnClickEvent Button_Restart_OnClick;
	public event OnClickEvent Button_MainMenu_OnClick;
	public event OnClickEvent Button_Next_OnClick;
	public event OnClickEvent Audio_Star;
	private GUISkin button_restart;
	private GUISkin button_mainmenu;
	private GUISkin button_next;
	private Texture2D dialog;
	private Texture2D caption;
	private Texture2D[] star;
	private Texture2D starsStore;
	public bool isShown;
	private bool isGameOverWithCrash;
	Rect rect;
	private Texture2D animation;
	private float starTimer;
	/// <summary>
	/// Number of stars currently drawn; it grows by one in OnGUI each time a star is handed off.
	/// </summary>
	private float starsCounter;
	/// <summary>
	/// starGained is the target star count from Show; starGainedCounter is how many stars Update
	/// has released so far.
	/// </summary>
	private float starGained;
	private float starGainedCounter;
    /// <summary>
    /// Seconds left until the next star is released; it restarts at 0.5 after each star.
    /// </summary>
    float Gaptimecounter = 0.5f; int i = 0;
    /// <summary>
    /// One-shot flag that Update sets when a star is released and OnGUI clears after counting it.
    /// </summary>
    public bool showstar=false;

	public GameOverDialog ()
	{
		dialog = ((Texture2D)Resources.Load ("Game Over" + @"/" + "gameover dialog", typeof(Texture2D)));
		starsStore = ((Texture2D)Resources.Load ("Game Over" + @"/" + "texture_star1", typeof(Texture2D)));
        button_restart = ((GUISkin)Resources.Load("GUISkins/Game Play" + @"/" + "Button_Restart", typeof(GUISkin)));
        button_mainmenu = ((GUISkin)Resources.Load("GUISkins/Game Play" + @"/" + "Button_Menu", typeof(GUISkin)));
		button_next = ((GUISkin)Resources.Load ("GUISkins/Game Play" + @"/" + "Button_Next", typeof(GUISkin)));
		// Centers the scaled dialog on screen, then moves it up 20 pixels and makes it 50 pixels
		// taller than the scaled texture.
		rect = new Rect (Screen.width / 2 - Utils.getX (dialog.width) / 2, Screen.height / 2 - Utils.getY (dialog.height) / 2-20, Utils.getX (dialog.width), Utils.getY (dialog.height)+50);
		button_next.label.fontSize = (int)Utils.getX (38);
		button_restart.label.fontSize = (int)Utils.getX (22);
        star = new Texture2D[3];
	}


	/// <summary>
	/// For crash, 0 means game over, 1 means level complete and 2 means time up. Codes 0 and 2
	/// count as a crash, which hides the stars and the Next button. Any other code keeps the
	/// previous texture and counts as no crash.
	/// </summary>
	public void Show (int crash,int stars)
	{
		isShown = true;
		if (crash == 0 || crash == 2) {
			isGameOverWithCrash = true;
		} else {
			isGameOverWithCrash = false;
		}
		starGained = stars;
		starGainedCounter = 0f;

		if (crash == 0) {
			dialog = (Texture2D)Resources.Load ("Game Over" + @"/" + "gameover dialog", typeof(Texture2D));
		} else if (crash == 1) {
			dialog = (Texture2D)Resources.Load ("Game Over" + @"/" + "gamecomplete dialog", typeof(Texture2D));
		} else if (crash == 2) {
			dialog = (Texture2D)Resources.Load ("Game Over" + @"/" + "timeup dialog", typeof(Texture2D));
		}
		// Resetting both counters restarts the star animation from none drawn.
		starsCounter = 0f;
	}

	public void Hide ()
	{
		isShown = false;
	}

	/// <summary>
	/// Only advances after a win, while fewer stars have been released than were earned. Example:
	/// with stars = 3, the stars appear at about 0.5 s, 1.0 s and 1.5 s, and then Update does
	/// nothing more.
	/// </summary>
	public void Update ()
	{
		if (isGameOverWithCrash==false) {
			if (starGainedCounter < starGained) {

				if(Gaptimecounter>0)
				{
					Gaptimecounter-=Time.deltaTime;
					showstar=false;
				}
				else{
					starGainedCounter += 1.0f;
					Gaptimecounter=0.5f;
                    showstar = true;

				}
			}
		}
	}

	public void OnGUI ()
	{
		if (isShown) {
			GUI.DrawTexture (rect, dialog);

			float width = Utils.getX (250);

			if (isGameOverWithCrash==false) {
								

				// OnGUI can run several times per frame. Clearing showstar below means each
				// released star plays its sound and is counted exactly once.
				if (showstar) {
				
					Audio_Star ();
					starsCounter += 1;
				}
			
				// Stars run left to right from scaled x 250, 100 scaled units apart. Each is drawn
				// 30 scaled units smaller than its texture in both directions.
				for (int i = 0; i < starsCounter; i += 1) {
					GUI.DrawTexture (new Rect (width, Utils.getY (290), Utils.getX (starsStore.width) - Utils.getX (30), Utils.getY (starsStore.height) - Utils.getY (30)), starsStore);
					width += Utils.getX (100);
				}
			

				GUI.skin = button_next;
				showstar = false;
			}

			GUI.skin = button_mainmenu;
			if (GUI.Button(new Rect (Utils.getX (180),Utils.getY (370), Utils.getX (button_mainmenu.button.active.background.width),Utils.getY (button_mainmenu.button.active.background.height)), "")) {
				Button_MainMenu_OnClick ();
			}

			float buttonRestartX = 490;

			// Restart is placed at scaled x 520 after a crash, at 350 beside Next when a next
			// level exists, and at 490 on the last level, where it takes Next's place.
			if (isGameOverWithCrash) {
				buttonRestartX = Utils.getX (510+10);
			} else {
				buttonRestartX = Utils.getX (350);
			
						

				// A next level exists only while the loaded scene index is below 23.
				if (Application.loadedLevel < 23) { // Check if a next level exists or not.
					GUI.skin = button_next;
					if (GUI.Button(new Rect (Utils.getX (510),Utils.getY (370), Utils.getX (button_next.button.active.background.width),Utils.getY (button_next.button.active.background.height)), "")) {
						Button_Next_OnClick ();
					}
				} else {
					buttonRestartX = Utils.getX (490);
				}
			}

			GUI.skin = button_restart;
			if (GUI.Button(new Rect (buttonRestartX,Utils.getY (370), Utils.getX (button_restart.button.active.background.width),Utils.getY (button_restart.button.active.background.height)), "")) {
				Button_Restart_OnClick ();
			}
			// Shows the cash saved for this level. The key is offset from the scene index, so
			// scene 7 reads "cash_level3". The time label below comes from the "time" preference.
			GUI.Label (new Rect (Utils.getX (400), Utils.getY (170), 200, 100), "" + PlayerPrefs.GetInt ("cash_level" + (Application.loadedLevel - 4)) + "");
			GUI.Label (new Rect (Utils.getX (400), Utils.getY (240), 200, 100), "" + PlayerPrefs.GetString ("time") + "");
		}
	}
}
