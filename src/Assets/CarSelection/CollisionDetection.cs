/*
 * Tracks contact involving a collider part tagged "Collider" on this object. OnCollisionEnter logs
 * each contact and sets isCollideEnter on the first tagged one, and OnCollisionExit clears it.
 * OnCollisionStay updates tag and isCollided every physics step while the game is not over.
 */
using UnityEngine;

public class CollisionDetection : MonoBehaviour
{

	private bool isCollided = false;
	private bool isCollideEnter = false;
	private bool tag = false;
	// Use this for initialization
	void Start ()
	{

	}
	
	// Update is called once per frame
	void Update ()
	{

	}

	void OnCollisionEnter (Collision collision)
	{
		for (int i = 0; i < collision.contacts.Length; i++) {
			ContactPoint contact = collision.contacts [i];
			Debug.Log (contact.thisCollider.name + "     " + contact.thisCollider.tag + "     " + contact.otherCollider.name + "    " + contact.otherCollider.tag);
			if (contact.thisCollider.tag == "Collider") {
				GameObject myCar = GameObject.FindGameObjectWithTag ("GamePlay");
				isCollideEnter = true;
				break;
			}
		}
	}

	void OnCollisionExit (Collision collision)
	{
		isCollideEnter = false;
		Debug.Log ("Exit Stay");
	}

	void OnCollisionStay (Collision collision)
	{
		// When the game is over the loop body never runs, so tag keeps its last value.
		for (int i = 0; i < collision.contacts.Length && !GamePlayScript.isGameOver; i++) {

			ContactPoint contact = collision.contacts [i];
			if (contact.thisCollider.tag == "Collider") {
				tag = true;
				break;
			} else
				tag = false;
			
		}
		// isCollided turns true once per run of tagged contact and false again when a step finds
		// the last contact untagged.
		if (tag == true && isCollided == false) {
			GameObject myCar = GameObject.FindGameObjectWithTag ("GamePlay");
			
			isCollided = true;
		} else if (tag == false)
			isCollided = false;
	}
}
