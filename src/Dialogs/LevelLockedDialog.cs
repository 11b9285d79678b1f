/*
 * Shows a locked-level notice over a full-screen transparent backdrop. Its single OK button only
 * hides the dialog and raises no event, so the owner can learn of dismissal only by reading
 * isShown.
 */
using UnityEngine;

public class LevelLockedDialog
{
	private GUISkin button_sure;
	private Texture2D dialog;
	private Texture2D bg_transparent;
	public bool isShown;
	Rect rect;

	public LevelLockedDialog ()
	{
		dialog = ((Texture2D)Resources.Load ("Dialogs" + @"/" + "Dialog_Level_Locked", typeof(Texture2D)));
		bg_transparent = ((Texture2D)Resources.Load ("bg_transparent", typeof(Texture2D)));
		button_sure = ((GUISkin)Resources.Load ("GUISkins/Selection Screens" + @"/" + "Button_Ok", typeof(GUISkin)));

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

	public void OnGUI ()
	{
		// The backdrop is drawn before the dialog so the dialog appears on top of it.
		if (isShown) {
			//Background
			GUI.DrawTexture (new Rect (0f, 0f, Screen.width, Screen.height), bg_transparent);

			//Dialog
			GUI.DrawTexture (rect, dialog);

			GUI.skin = button_sure;
			if (GUI.Button(new Rect (Utils.getX (370), Utils.getY (290), Utils.getX (button_sure.button.active.background.width), Utils.getY (button_sure.button.active.background.height)), "")) {
				// Hide takes effect on the next GUI pass; the rest of this pass still runs with
				// isShown false.
				Hide ();
				Debug.Log ("HIDE");
			}
		}
	}
}
