using UnityEngine;

public class Button : MonoBehaviour
{
	public delegate void OnClickEvent();
	public event OnClickEvent TouchDown_Click_Event;
	RaycastHit hit;

	// Raised when the pointer goes down on this object's collider.
	void Update()
	{
		if (Input.GetMouseButtonDown(0) && !MainMenuSceneScript.disableButtons && TouchDown_Click_Event != null)
		{
			if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit) && hit.collider.gameObject == gameObject)
			{
				TouchDown_Click_Event();
			}
		}
	}
}
