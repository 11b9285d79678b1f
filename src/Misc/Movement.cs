/*
 * Moves its object 0.1 units per frame along local z until something lies ahead. Each frame it
 * casts three 8-unit rays forward, from the position shifted by +0.4, 0 and -0.4 in world z, and
 * any hit stops the move. A Collider-tagged hit tells the main camera's Taffic component that the
 * road is blocked. A destroy-tagged hit, or entering any trigger, destroys this object. When no
 * ray hits, the road is reported clear.
 */
using UnityEngine;

public class Movement : MonoBehaviour
{
	private RaycastHit raycast ;
	private GameObject obj ;
	private Taffic taffic ;
	private bool control =true;
	// Use this for initialization
	void Start () 
	{
		obj = GameObject.Find("Main Camera");
	}
	
	// Update is called once per frame
	void Update () 
	{

		// Taffic is looked up on the camera again every frame.
		taffic =  obj.GetComponent<Taffic> () ;
		Vector3 fwd = transform.TransformDirection (Vector3.forward);
		control=true;


		//checking right
		if (Physics.Raycast(transform.position+new Vector3(0,0,0.4f),fwd,out raycast,8f) )
		{
			control=false;
			if(raycast.collider.tag=="Collider")
			{
				Debug.DrawLine (transform.position+new Vector3(0,0,0.4f), raycast.point, Color.red);
				taffic.SetRoadClear(false);
			}
			if(raycast.collider.tag=="destroy")
			{
				Destroy(transform.gameObject);
			}
		}
		//checking left
		if (Physics.Raycast(transform.position+new Vector3(0,0,0),fwd,out raycast,8f) )
		{
			control=false;
			if(raycast.collider.tag=="Collider")
			{
				Debug.DrawLine (transform.position+new Vector3(0,0,0), raycast.point, Color.red);
				taffic.SetRoadClear(false);
			}
			if(raycast.collider.tag=="destroy")
			{
				Destroy(transform.gameObject);
			}
		}
		//checking right second time
		if (Physics.Raycast(transform.position+new Vector3(0,0,-0.4f),fwd,out raycast,8f) )
		{
			control=false;
			if(raycast.collider.tag=="Collider")
			{
				Debug.DrawLine (transform.position+new Vector3(0,0,-0.4f), raycast.point, Color.red);
				taffic.SetRoadClear(false);
			} if(raycast.collider.tag=="destroy")
			{
				Destroy(transform.gameObject);
			}
		}
		
		if(control == true)
		{
			taffic.SetRoadClear(true);
			transform.Translate(0, 0, 0.1f);
		}
		
		
		
	}
	
	void OnTriggerEnter(Collider c)
	{

		Debug.Log ("Enter" + c.gameObject.name);
		Destroy(transform.gameObject);
	}
}
