using UnityEngine;

public class control_help{
	public delegate void OnClickEvent();
    public event OnClickEvent button_k;
    private Texture2D help_dailog;
    private GUISkin button_helpok;
    public bool isshow;
    public Rect rect;

    public  control_help(){
    help_dailog=((Texture2D)Resources.Load("Dialogs"+@"/"+"help",typeof(Texture2D)));
    button_helpok=((GUISkin)Resources.Load("GUISkins/Game Play"+@"/"+"button_help_ok",typeof(GUISkin)));
    rect = new Rect (Screen.width / 2 - Utils.getX (help_dailog.width) / 2, Screen.height / 2 - Utils.getY (help_dailog.height) / 2, Utils.getX (help_dailog.width), Utils.getY (help_dailog.height));
	
    }

    public void showed(){
    isshow=true;
    }

    public void notshow(){
    isshow=false;
    }

    public void OnGUI(){
    if(isshow){
	GUI.depth = 1;
	GUI.DrawTexture (rect, help_dailog);
    GUI.skin = button_helpok;
	if (GUI.Button(new Rect (Utils.getX (450),Utils.getY (305), Utils.getX (button_helpok.button.active.background.width),Utils.getY (button_helpok.button.active.background.height)), "")) {
    button_k();
	}
}
}
}
