using UnityEngine;

public class Lightcontrol : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
		// Starts dark and fades in from 0.
		transform.light.intensity =0;
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(transform.light.intensity < 0.9f )
		{
		// Rises 0.001 per frame, so reaching 0.9 takes about 900 frames.
		transform.light.intensity += 0.001f;
		}
	}
}
