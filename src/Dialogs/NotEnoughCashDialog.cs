/*
 * Shows a not-enough-cash notice over a transparent backdrop with one OK button. Clicking OK hides
 * the dialog and then raises NoCash_Button_Ok_OnClick, which must have a subscriber because it is
 * invoked directly.
 */
using UnityEngine;

public class NotEnoughCashDialog
{
	public delegate void OnClickEvent();
	public event OnClickEvent NoCash_Button_Ok_OnClick;

	private GUISkin button_sure;
	private Texture2D dialog;
	private Texture2D bg_transparent;
	public bool isShown;
	Rect rect;
	
	public NotEnoughCashDialog ()
	{
		dialog = ((Texture2D)Resources.Load ("Dialogs" + @"/" + "Dialog_Not_Enough_Cash", typeof(Texture2D)));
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
		
		if (isShown) {
			//Background
			GUI.DrawTexture (new Rect (0f, 0f, Screen.width, Screen.height), bg_transparent);
			
			//Dialog
			GUI.DrawTexture (rect, dialog);
			
			GUI.skin = button_sure;
			// The OK button's x is measured back from the right edge of the screen, unlike the
			// other buttons. Only its offset is scaled.
			if (GUI.Button(new Rect (Screen.width - Utils.getX (430), Utils.getY (290), Utils.getX (button_sure.button.active.background.width), Utils.getY (button_sure.button.active.background.height)), "")) {
				// Hiding first means a handler that calls Show again leaves the dialog visible.
				Hide ();
				NoCash_Button_Ok_OnClick ();
			}
		}
	}
}
