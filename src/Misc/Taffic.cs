using UnityEngine;

public class Taffic : MonoBehaviour
{
	/// <summary>
	/// This class only stores the flag, and nothing here reads it.
	/// </summary>
	public bool isRoadClear = true;

	// Movement tells whether the road ahead of the traffic is clear.
	public void SetRoadClear(bool clear)
	{
		isRoadClear = clear;
	}
}
