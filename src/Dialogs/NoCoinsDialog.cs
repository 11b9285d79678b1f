/*
 * Shows a notice about lacking coins over a transparent backdrop, with a get-more-coins button and
 * a later button. Each button raises its own event, but neither one hides the dialog, so the
 * handlers must call Hide to close it. Both events are invoked directly on click, so they need
 * subscribers before Show is called.
 */
using UnityEngine;

public class NoCoinsDialog
{
	public delegate void OnClickEvent();
	public event OnClickEvent NoCoins_Button_Morecoins_OnClick;
	public event OnClickEvent NoCoins_Button_Later_OnClick;

	private GUISkin button_morecoins;
	private GUISkin button_later;
	private Texture2D dialog;
	private Texture2D bg_transparent;
	public bool isShown;
	Rect rect;

	public NoCoinsDialog ()
	{
		dialog = ((Texture2D)Resources.Load ("Dialogs" + @"/" + "Dialog_NoCoins", typeof(Texture2D)));
		bg_transparent = ((Texture2D)Resources.Load ("bg_transparent", typeof(Texture2D)));
		button_morecoins = ((GUISkin)Resources.Load ("GUISkins/Selection Screens" + @"/" + "Button_GetMoreCoins", typeof(GUISkin)));
		button_later = ((GUISkin)Resources.Load ("GUISkins/Selection Screens" + @"/" + "Button_Later", typeof(GUISkin)));
		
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
			// Forces controls back on, so the buttons respond even if the caller's GUI code
			// disabled controls earlier in the same pass.
			GUI.enabled = true;
			//Background
			GUI.DrawTexture (new Rect (0f, 0f, Screen.width, Screen.height), bg_transparent);
			
			//Dialog
			GUI.DrawTexture (rect, dialog);
			
			GUI.skin = button_morecoins;
			// The get-more-coins button sits at the right, at scaled x 440. The later button sits
			// at the left, at scaled x 210.
			if (GUI.Button(new Rect (Utils.getX (370+70),Utils.getY (305), Utils.getX (button_morecoins.button.active.background.width),Utils.getY (button_morecoins.button.active.background.height)), "")) {
				NoCoins_Button_Morecoins_OnClick ();
			}
			GUI.skin = button_later;
			if (GUI.Button(new Rect (Utils.getX (210),Utils.getY (305), Utils.getX (button_later.button.active.background.width),Utils.getY (button_later.button.active.background.height)), "")) {
				NoCoins_Button_Later_OnClick ();
			}
		}
	}
}
