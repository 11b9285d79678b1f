/*
 * Holds an on or off flag that others set and read.
 */
using UnityEngine;

public class SpritesheetAnimation : MonoBehaviour
{
	private bool isActive = false;

	public void SetActive(bool active)
	{
		isActive = active;
	}

	public bool IsActive()
	{
		return isActive;
	}
}
