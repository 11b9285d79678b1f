/*
 * Turns a drag that starts on the steering wheel into steering. Each frame adds the pointer's
 * change of angle around the wheel's centre to totalRotation, held within ±270 degrees and reset
 * to 0 on release. steer is that total over divider, and the wheel is turned to match.
 */
using UnityEngine;

// The steering wheel: turns CarController's handle and sets its steer.
public class Rotation : MonoBehaviour
{
	private CarController car;
	private bool isPaused = false;
	private bool isDragging = false;
	private float lastAngle;
	RaycastHit hit;

	void Start()
	{
		car = GetComponent<CarController>();
	}

	void Update()
	{
		if (isPaused)
			return;
		Vector3 centre = Camera.main.WorldToScreenPoint(car.handle[0].position);
		float angle = Mathf.Atan2(Input.mousePosition.y - centre.y, Input.mousePosition.x - centre.x) * Mathf.Rad2Deg;
		if (Input.GetMouseButtonDown(0))
		{
			isDragging = Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit) && hit.collider.transform == car.handle[0];
		}
		else if (isDragging && Input.GetMouseButton(0))
		{
			// clockwise steers right
			car.totalRotation = Mathf.Clamp(car.totalRotation - Mathf.DeltaAngle(lastAngle, angle), -270f, 270f);
		}
		else if (isDragging)
		{
			isDragging = false;
			car.totalRotation = 0;
		}
		// Kept every frame, so a drag's first step is measured from the press frame's angle.
		lastAngle = angle;
		car.steer = car.totalRotation / car.divider;
		car.handle[0].localRotation = Quaternion.Euler(0, 0, -car.totalRotation);
	}

	void Pause(bool val)
	{
		isPaused = val;
	}
}
