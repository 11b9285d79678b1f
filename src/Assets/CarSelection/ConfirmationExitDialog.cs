using UnityEngine;

/// <summary>
/// Not a MonoBehaviour, so its OnGUI runs only when the owner calls it from its own OnGUI.
/// </summary>
public class ConfirmationExitDialog
{

	/// <summary>
	/// The button_yes.
	/// </summary>
	private GUISkin button_yes;
	/// <summary>
	/// The button_no.
	/// </summary>
	private GUISkin button_no;
	/// <summary>
	/// The confirmation exit dialog.
	/// </summary>
	private Texture2D dialog;
	/// <summary>
	/// The is shown.
	/// </summary>
	public bool isShown;
	/// <summary>
	/// The rect.
	/// </summary>
	private Rect rect;

	public delegate void OnClickEvent ();

	/// <summary>
	/// Occurs when on exit_ button_ yes_ click.
	/// </summary>
	public event OnClickEvent Exit_Button_Yes_OnClick;

	/// <summary>
	/// Occurs when on exit_ button_ no_ click.
	/// </summary>
	public event OnClickEvent Exit_Button_No_OnClick;

	/// <summary>
	/// Initializes a new instance of the
	/// <see cref="ConfirmationExitDialog"/> class.
	/// </summary>
	public ConfirmationExitDialog ()
	{
		dialog = (Texture2D)Resources.Load ("Dialogs/Dialog_Exit", typeof(Texture2D));
		button_yes = (GUISkin)Resources.Load ("GUISkins/Game Play/Button_Yes", typeof(GUISkin));
		button_no = (GUISkin)Resources.Load ("GUISkins/Game Play/Button_No", typeof(GUISkin));
		// Centres the scaled dialog; for example, an 800 wide screen and a scaled width of 400
		// give x = 200.
		rect = new Rect (Screen.width / 2 - Utils.getX (dialog.width) / 2, Screen.height / 2 - Utils.getY (dialog.height) / 2, Utils.getX (dialog.width), Utils.getY (dialog.height));
	}

	/// <summary>
	/// Show this instance.
	/// </summary>
	public void Show ()
	{
		isShown = true;
	}

	/// <summary>
	/// Hide this instance.
	/// </summary>
	public void Hide ()
	{
		isShown = false;
	}

	/// <summary>
	/// Raises the GU event.
	/// </summary>
	public void OnGUI ()
	{
		// Depth is set on every call, even while the dialog is hidden.
		GUI.depth = 1;
		if (isShown) {
        
			GUI.DrawTexture (
				rect, dialog
			);

			GUI.skin = button_yes;
			// Button positions are given in unscaled units and passed through Utils; both buttons
			// take their size from the yes skin.
			if (GUI.Button (
				new Rect (Utils.getX (260), Utils.getY (280), Utils.getX (button_yes.button.active.background.width), Utils.getY (button_yes.button.active.background.height)),
				string.Empty)) {
            
				// Raised with no null check, so a handler must be subscribed before Show is
				// called.
				Exit_Button_Yes_OnClick ();
			}
        
			GUI.skin = button_no;
			if (GUI.Button (
				new Rect (Utils.getX (450), Utils.getY (280), Utils.getX (button_yes.button.active.background.width), Utils.getY (button_yes.button.active.background.height)),
				string.Empty)) {
            
				Exit_Button_No_OnClick ();
			}
						
		}
	}
}
