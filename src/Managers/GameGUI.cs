/*
 * Draws the in-game HUD, which in OnGUI is a single pause button at the top right. It loads coin
 * and cash field textures for other code to use. The private helpers draw buttons or textures
 * either at raw pixel size or at a percentage-adjusted, screen-scaled size.
 */
using UnityEngine;

public class GameGUI
{
	public delegate void OnClickEvent();
	public event OnClickEvent MainMenu_Button_Pause_OnClick;

	public GUISkin skin_gameplay_button_pause;

	public Texture2D texture_gameplay_field_coin;
	public Texture2D texture_gameplay_field_cash;

	public int timer_offsetX = 0;


	public GameGUI ()
	{
        skin_gameplay_button_pause = ((GUISkin)Resources.Load("GUISkins/Game Play" + @"/" + "Button_Pause", typeof(GUISkin)));

        texture_gameplay_field_coin = ((Texture2D)Resources.Load("GamePlay" + @"/" + "field_coin", typeof(Texture2D)));
		texture_gameplay_field_cash = ((Texture2D)Resources.Load ("GamePlay" + @"/" + "field_score", typeof(Texture2D)));
	}

	public void OnGUI()
	{
		// The pause button is greyed out and ignores clicks while the static pause or game-over
		// flags on GamePlayScript are set.
		if (GamePlayScript.isGamePaused || GamePlayScript.isGameOver) {
			GUI.enabled = false;
		} else {
			GUI.enabled = true;
		}

		// Button PAUSE

		if (DrawButton(Utils.getX(720),Utils.getY(20),skin_gameplay_button_pause,-10,-10))
		{
			MainMenu_Button_Pause_OnClick();
		}

		// Turns controls back on so GUI drawn after this call is not left disabled.
		GUI.enabled = true;


	}

	/// <summary>
	/// Uses the raw pixel size of the skin's background, without Utils scaling.
	/// </summary>
	private bool DrawButton(float x, float y, GUISkin skin_) {
		GUI.skin = skin_;
		
		return GUI.Button(new Rect(x, y, skin_.button.normal.background.width, skin_.button.normal.background.height), "");
	}
	
	private void DrawBackground(float x, float y, Texture2D texture_) {
		GUI.DrawTexture(new Rect(x, y, texture_.width, texture_.height), texture_);
	}

	/// <summary>
	/// The offsets are percentages of the texture size, added before scaling. Example: with a
	/// 100-pixel-wide background and offsetX -10, the offset becomes -10 and the width becomes
	/// Utils.getX(90). The pause button uses -10 on both axes, so it is drawn at 90% size.
	/// </summary>
	private bool DrawButton(float x, float y, GUISkin skin_, float offsetX, float offsetY) {
		offsetX = skin_.button.normal.background.width * (offsetX / 100);
		offsetY = skin_.button.normal.background.height * (offsetY / 100);

		GUI.skin = skin_;
		
		return GUI.Button(new Rect(x, y, Utils.getX(skin_.button.normal.background.width + offsetX), Utils.getY(skin_.button.normal.background.height + offsetY)), "");
	}
	
	/// <summary>
	/// Works like the offset DrawButton: each percentage offset is applied to the texture size, and
	/// the result is then screen-scaled.
	/// </summary>
	private void DrawBackground(float x, float y, Texture2D texture_, float offsetX, float offsetY) {

		offsetX = texture_.width * (offsetX / 100);
		offsetY = texture_.height * (offsetY / 100);
		
		GUI.DrawTexture(new Rect(x, y, Utils.getX(texture_.width + offsetX), Utils.getY(texture_.height + offsetY)), texture_);
	}
}
