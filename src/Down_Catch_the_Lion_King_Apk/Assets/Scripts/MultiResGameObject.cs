/*
 * Adjusts horizontal scale and x position at start for the screen's aspect ratio against an
 * 800x480 layout. Each value is multiplied by 0.6 times width over height. An 800x480 screen
 * leaves it unchanged, and 1280x720 increases it by about 7%.
 */
using UnityEngine;

public class MultiResGameObject : MonoBehaviour
{
	public bool MultiresPosition = true;
	
	public bool MultiresScale = true;
	// Use this for initialization
	void Start ()
	{
		float screenWidth = Screen.width;
		float screenHeight = Screen.height;
		
		float tempScaleX = this.transform.localScale.x;
		float tempScaleY = this.transform.localScale.y;
		
		float newScaleX = ((tempScaleX*480.0f)/800.0f)*screenWidth/screenHeight;
		float newScaleY = ((tempScaleY*800.0f)/480.0f)*screenWidth/screenHeight;
		
		if(MultiresScale)
			this.transform.localScale = new Vector3(newScaleX,this.transform.localScale.y,this.transform.localScale.z);

        if (MultiresPosition)
        {
            float newLocalX = ((transform.localPosition.x * 480.0f) / 800.0f) * screenWidth / screenHeight;
            this.transform.localPosition = new Vector3(newLocalX, transform.localPosition.y, transform.localPosition.z);
        }
	}
}
