/*
 * Draws a fixed text label near the top-left corner with the assigned skin, in front of GUI that
 * has a higher depth.
 */
using UnityEngine;

public class Guid : MonoBehaviour {
	
	public GUISkin sytle;
	// Use this for initialization
	void Start () 
	{}
	
	void OnGUI()
	{
		GUI.depth = -2;
		GUI.skin  = sytle;
		GUI.Label(new Rect(30,30,80,20),"Gahar jabve");
	}
}
