using UnityEngine;

public class Timer : MonoBehaviour
{
	private double start;
	private float timeDelay;

	public void Start()
	{
		this.reset();
	}

	public void reset()
	{
		this.start = Time.timeSinceLevelLoad;
	}

	public float GetElapsedSeconds()
	{
		return (float)(Time.timeSinceLevelLoad - this.start);
	}

	public void SetTimeDuration(float t)
	{
		this.timeDelay = t;
	}

	/// <summary>
	/// Works like a repeating alarm: returns true and restarts the count once the duration has
	/// passed; if no duration is set, every call returns true.
	/// </summary>
	public bool Toggle()
	{
		if (this.GetElapsedSeconds() >= this.timeDelay)
		{
			this.reset();
			return true;
		}
		return false;
	}
}
