/*
 * Eases the object toward a point distance behind and height above the target given to SetTarget,
 * and does nothing until a target is set.
 */
using UnityEngine;

public class SmoothFollow : MonoBehaviour
{
	public float distance = 10.0f;
	public float height = 5.0f;
	public float damping = 3.0f;
	private Transform target;

	public void SetTarget(Transform t)
	{
		target = t;
	}

	// Moves smoothly behind and above the target.
	void LateUpdate()
	{
		if (!target)
			return;
		Vector3 wantedPosition = target.position - target.TransformDirection(Vector3.forward) * distance + Vector3.up * height;
		transform.position = Vector3.Lerp(transform.position, wantedPosition, damping * Time.deltaTime);
	}
}
