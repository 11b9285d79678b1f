using UnityEngine;

/// <summary>
/// Coin that spins while active, shrinks away once collected, and hides itself and its parent if
/// its timer runs out before it is collected.
/// </summary>
public class CoinScript : MonoBehaviour
{
	/// <summary>
	/// The coin destroy timer.
	/// </summary>
	private Timer coinDestroyTimer;
	/// <summary>
	/// The is destroy me.
	/// </summary>
	public bool isDestroyMe;
	/// <summary>
	/// The type of the coin lane.
	/// </summary>
	private int coinLaneType;
	/// <summary>
	/// The rotation speed.
	/// </summary>
	private float rotationSpeed;
	/// <summary>
	/// The collided.
	/// </summary>
	private bool collided;
	/// <summary>
	/// The is rotate.
	/// </summary>
	public bool IsRotate;
	/// <summary>
	/// The sound_coin grab.
	/// </summary>
	private AudioClip sound_coinGrab;

	///Delegates
	public delegate void OnClickEvent (int q);

	/// <summary>
	/// Occurs when coin_ tick.
	/// </summary>
	public event OnClickEvent Coin_Tick;

	/// <summary>
	/// Start this instance.
	/// </summary>
	private void Start ()
	{
		isDestroyMe = false;
		rotationSpeed = 2;
		collided = false;
		sound_coinGrab = (AudioClip)Resources.Load ("Sounds/CoinGrab", typeof(AudioClip));
		// Adds the AudioSource that the audio property returns; SetCollided and OnTriggerEnter
		// play sound through it.
		transform.gameObject.AddComponent (typeof(AudioSource));
	}

	/// <summary>
	/// Sets the timer.
	/// </summary>
	/// <param name="time">Time.</param>
	public void SetTimer (Timer time)
	{
		time.reset ();
		coinDestroyTimer = time;
	}

	/// <summary>
	/// Gets the timer.
	/// </summary>
	/// <returns>The timer.</returns>
	public Timer GetTimer ()
	{
		return coinDestroyTimer;
	}

	/// <summary>
	/// Gets the type of the lane.
	/// </summary>
	/// <returns>The lane type.</returns>
	public int GetLaneType ()
	{
		return coinLaneType;
	}

	/// <summary>
	/// Sets the type of the lane.
	/// </summary>
	/// <param name="t">T.</param>
	public void SetLaneType (int t)
	{
		coinLaneType = t;
	}

	/// <summary>
	/// Sets the collided.
	/// </summary>
	/// <param name="v">V.</param>
	public void SetCollided (bool v)
	{
		// Only the first call has any effect, even when v is false; a rotationSpeed of 7 is what
		// Update reads as collected.
		if (!IsCollided ()) {
			collided = v;
			rotationSpeed = 7;
			if (v && PlayerPrefs.GetInt ("sound") == 1)
				audio.Play ();
        
		}
	}

	/// <summary>
	/// Determines whether this instance is collided.
	/// </summary>
	public bool IsCollided ()
	{
		return collided;
	}

	/// <summary>
	/// Update this instance.
	/// </summary>
	private void Update ()
	{
		if (IsRotate)
			transform.Rotate (0, rotationSpeed, 0);
		// A collected coin shrinks by 0.009 on each axis per frame and is hidden once x goes
		// negative; from scale 1 that takes about 112 frames.
		if (transform.localScale.x > 0 && rotationSpeed == 7)
			transform.localScale = new Vector3 (transform.localScale.x - .009f, transform.localScale.y - .009f, transform.localScale.z - .009f);
		else if (transform.localScale.x < 0)
			transform.gameObject.SetActive (false);
		// Only uncollected coins expire, and only after SetTimer has been called.
		if (!IsCollided () && coinDestroyTimer && coinDestroyTimer.Toggle ()) {
			isDestroyMe = true;
			transform.gameObject.SetActive (false);
			transform.parent.gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// Toggles the destroy.
	/// </summary>
	/// <param name="t">T.</param>
	private void ToggleDestroy (int t)
	{
		isDestroyMe = true;     
	}

	/// <summary>
	/// Raises the trigger enter event.
	/// </summary>
	/// <param name="collider">Collider.</param>
	private void OnTriggerEnter (Collider collider)
	{
		if (!IsCollided ()) {
			// The collided guard means Coin_Tick fires with 1 at most once per coin.
			transform.parent.animation.Play ("CoinCollisionAnimation");
			audio.PlayOneShot (sound_coinGrab);
			SetCollided (true);
			if (Coin_Tick != null)
				Coin_Tick (1);
		}
	}
}
