/*
 * Draws the centered pause dialog with three buttons on one row: main menu, restart and resume.
 * Each button raises its own event. Show and Hide only toggle isShown. Nothing appears unless the
 * owner calls OnGUI from its own OnGUI on each GUI pass. OnGUI invokes every event directly when
 * its button is clicked, so all three events need handlers.
 */
using UnityEngine;

public class GamePauseDialog
{
	public delegate void OnClickEvent();
	public event OnClickEvent Button_Restart_OnClick;
	public event OnClickEvent Button_MainMenu_OnClick;
	public event OnClickEvent Button_Resume_OnClick;
	private GUISkin button_restart;
	private GUISkin button_mainmenu;
	private GUISkin button_resume;
	private Texture2D dialog;
	public bool isShown;
	Rect rect;

	public GamePauseDialog ()
	{
		dialog = ((Texture2D)Resources.Load ("Dialogs" + @"/" + "Dialog_Pause", typeof(Texture2D)));
        button_restart = ((GUISkin)Resources.Load("GUISkins/Game Play" + @"/" + "Button_Restart", typeof(GUISkin)));
        button_mainmenu = ((GUISkin)Resources.Load("GUISkins/Game Play" + @"/" + "Button_Menu", typeof(GUISkin)));
        button_resume = ((GUISkin)Resources.Load("GUISkins/Game Play" + @"/" + "Button_Resume", typeof(GUISkin)));
		// Centers the dialog texture on screen, with its size scaled through Utils.
		rect = new Rect (Screen.width / 2 - Utils.getX (dialog.width) / 2, Screen.height / 2 - Utils.getY (dialog.height) / 2, Utils.getX (dialog.width), Utils.getY (dialog.height));
	}

	public void Show ()
	{
		isShown = true;
	}

	public void Hide ()
	{
		isShown = false;
	}

	/// <summary>
	/// GUI.skin is set before each button because GUI.Button draws with whatever skin is current.
	/// Buttons sit at scaled x 205, 350 and 475 on scaled y 240. Each is sized from its skin's
	/// active background.
	/// </summary>
	public void OnGUI ()
	{
		if (isShown) {
			GUI.DrawTexture (rect, dialog);

			//Button Main menu
			GUI.skin = button_mainmenu;
			if (GUI.Button(new Rect (Utils.getX (205),Utils.getY (240), Utils.getX (button_mainmenu.button.active.background.width),Utils.getY (button_mainmenu.button.active.background.height)), "")) {
				Button_MainMenu_OnClick ();
			}

			//Button Restart
			GUI.skin = button_restart;
			if (GUI.Button(new Rect (Utils.getX (350),Utils.getY (240), Utils.getX (button_restart.button.active.background.width),Utils.getY (button_restart.button.active.background.height)), "")) {
				Button_Restart_OnClick ();
			}

			GUI.skin = button_resume;
			if (GUI.Button(new Rect (Utils.getX (475),Utils.getY (240), Utils.getX (button_resume.button.active.background.width),Utils.getY (button_resume.button.active.background.height)), "")) {
				Button_Resume_OnClick ();
			}
		}
	}
}
