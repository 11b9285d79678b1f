/*
 * Runs a 3D level-select screen by raycasting from the main camera under the mouse on each click.
 * It reacts to level objects, the locked message's close target, left and right page switches, and
 * a back button. The unlocked count comes from PlayerPrefs, with 1 written on first run. At start,
 * the lock objects from that index onward are shown.
 */
using UnityEngine;

public class LevelSelectionScript : MonoBehaviour 
{
	public Transform[] Levels ;
	RaycastHit hit ;
	int CurrentlevelNumber ;
	private int unlocklevel ;
	[HideInInspector]
	public int i  ;
	public GameObject LevelLockedMessage;
	
	public GameObject Screen1;
	public GameObject Screen2;
	public GameObject Left;
	public GameObject Right;
	public Transform[]  locks; 
	public GameObject BackButton;
	
	public AudioClip touch;
	
	void Start () 
	{
		if (PlayerPrefs.GetInt ("levels", 0) == 0) 
		{
			PlayerPrefs.SetInt ("levels", 1);
		}
		unlocklevel = PlayerPrefs.GetInt ("levels");
		SetLock ();
	}
	
	void Update () 
	{
		Ray r = Camera.main.ScreenPointToRay (Input.mousePosition);
		if (Physics.Raycast (r, out hit)) 
		{
			if (Input.GetMouseButtonDown (0)) 
			{
				for(i=0;i<Levels.Length;i++)
				{
					if (hit.collider.gameObject == Levels[i].gameObject) 
					{
							CheckLevelIslocked();
							audio.PlayOneShot(touch);
						
					}
				}
				// The close target is the locked message's first child.
				if(hit.collider.gameObject == LevelLockedMessage.transform.GetChild(0).gameObject)
				{
					audio.PlayOneShot(touch);
					LevelLockedMessage.SetActive(false);
				}
				
				if(hit.collider.gameObject==Left) // change the Screen .
				{
					audio.PlayOneShot(touch);
					Right.gameObject.SetActive(true);
					Left.gameObject.SetActive(false);
					Screen2.SetActive(false);
					Screen1.SetActive(true);
				}
				if(hit.collider.gameObject==Right) // change the Screen .
				{
					audio.PlayOneShot(touch);
					Right.SetActive(false);
					Left.gameObject.SetActive(true);
					Screen1.SetActive(false);
					Screen2.SetActive(true);
				}
				if(hit.collider.gameObject==BackButton)
				{
					audio.PlayOneShot(touch);
					Application.LoadLevel(0);
				}
				
			}
		}
	}
	public void CheckLevelIslocked()  // check the level is unlocked or not
	{
		// i is zero-based. With 3 levels unlocked, indices 0 to 2 save i + 4 as the level and load
		// scene 2.
		if (i < unlocklevel)
		{
			Debug.Log(i + 4);
			PlayerPrefs.SetInt("level", i + 4);
			PlayerPrefs.Save();
			Application.LoadLevel (2);
		} 
		else 
		{
			LevelLockedMessage.SetActive(true);
		}
	}
	
	
	public void SetLock()   // set the lock for unlock levels
	{
		// Locks are indexed like levels, so with 3 unlocked, locks 3 onward are shown.
		for (int i = unlocklevel; i < locks.Length; i++) {
			locks [i].gameObject.SetActive (true);
		}
	}
}
