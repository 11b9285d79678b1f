using UnityEngine;

/// <summary>
/// Collider script.
/// </summary>
public class ColliderScript : MonoBehaviour
{
	/// <summary>
	/// Start this instance.
	/// </summary>
	private void Start ()
	{
	
	}

	/// <summary>
	/// Update this instance.
	/// </summary>
	private void Update ()
	{
	
	}

	/// <summary>
	/// Raises the collision enter event.
	/// </summary>
	/// <param name="collision">Collision.</param>
	private void OnCollisionEnter (Collision collision)
	{
	
	}
}
