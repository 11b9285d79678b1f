/*
 * Scales coordinates laid out for 800 by 480 to the actual screen: x 400 gives half the width.
 */
using UnityEngine;

public class Utils
{
	public static float getX(float valX)//xvalue
	{
		float val = (valX / 800)*100;
		return (val/100)*Screen.width;
	}

	public static float getY(float valY)//yvalue
	{
		float val = (valY / 480)*100;
		return (val/100)*Screen.height;
	}
}
