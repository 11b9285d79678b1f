/*
 * Draws a centered help panel whose OK button raises Help_Button_Ok_OnClick. showed and notshow
 * toggle isshow. The OK button does not hide the panel, so the handler must call notshow.
 */
using UnityEngine;

public class control_help{
	public delegate void OnClickEvent();
    public event OnClickEvent Help_Button_Ok_OnClick;
    private Texture2D help_dialog;
    private GUISkin button_helpok;
    public bool isshow;
    public Rect rect;

    public  control_help(){
    help_dialog=((Texture2D)Resources.Load("Dialogs"+@"/"+"help",typeof(Texture2D)));
    button_helpok=((GUISkin)Resources.Load("GUISkins/Game Play"+@"/"+"button_help_ok",typeof(GUISkin)));
    rect = new Rect (Screen.width / 2 - Utils.getX (help_dialog.width) / 2, Screen.height / 2 - Utils.getY (help_dialog.height) / 2, Utils.getX (help_dialog.width), Utils.getY (help_dialog.height));
	
    }

    public void showed(){
    isshow=true;
    }

    public void notshow(){
    isshow=false;
    }

    public void OnGUI(){
    if(isshow){
	// Sets the GUI depth of whichever script's OnGUI calls this. Unity uses that depth to order
	// drawing between scripts, and lower values are drawn on top.
	GUI.depth = 1;
	GUI.DrawTexture (rect, help_dialog);
    GUI.skin = button_helpok;
	if (GUI.Button(new Rect (Utils.getX (450),Utils.getY (305), Utils.getX (button_helpok.button.active.background.width),Utils.getY (button_helpok.button.active.background.height)), "")) {
    Help_Button_Ok_OnClick();
	}
}
}
}
