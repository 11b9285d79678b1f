/*
 * Shows the end-of-level screen. On start it reads the saved time, earnings and outcome code from
 * PlayerPrefs, activates the matching panel and buttons and plays a sound. Each frame it raycasts
 * from the mouse so that a click on Restart, Mainmenu or Next loads a scene.
 */
using UnityEngine;

public class GameOverScript : MonoBehaviour 
{
	
	int LevelcompleteMode;
	public GameObject Crashed ;
	public GameObject Timeup ;
	public GameObject complete ;
	public GameObject Restart ;
	public GameObject Mainmenu ;
	public GameObject Next ;
	public AudioClip Success ;
	public AudioClip Failed ;
	public AudioClip click ;
	public GameObject Earnings ;
	public GameObject time ;
	
	
	
	void Start()
	{
		AdmobAd.Instance().LoadInterstitialAd(true);
		
		time.GetComponent<TextMesh>().text = PlayerPrefs.GetString("time");
		
		// The earnings key is built from the stored level minus 4, so level 6 reads "cash_level2".
		Earnings.GetComponent<TextMesh>().text = PlayerPrefs.GetInt("cash_level"+(PlayerPrefs.GetInt("level") - 4)).ToString();
		
		LevelcompleteMode = PlayerPrefs.GetInt("LevelcompleteMode");
		
		LevelCompletionMode(LevelcompleteMode);
	}
	
	RaycastHit hit;
	void Update () 
	{
		
		Ray ray;
		
		ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		
		if(Physics.Raycast(ray, out hit)) 
		{
			if(Input.GetMouseButtonDown(0) && hit.collider.gameObject == Restart)
			{				
				// Restart loads the scene index stored as NextLevel, and Next loads the index
				// after it.
				Application.LoadLevel(PlayerPrefs.GetInt("NextLevel"));
			}
			
			if(Input.GetMouseButtonDown(0) && hit.collider.gameObject == Mainmenu)
			{				
				audio.PlayOneShot(click);
				Application.LoadLevel(0);
			}
			if(Input.GetMouseButtonDown(0) && hit.collider.gameObject == Next)
			{				
				audio.PlayOneShot(click);
				Application.LoadLevel(PlayerPrefs.GetInt("NextLevel")+1);				
			}
		}	
	}
	
	bool LevelCompleted = false;
	
	
	public void LevelCompletionMode(int i)
	{
		// Codes other than 1, 2 or 3 activate nothing, leaving no buttons to click.
		switch(i)
		{
			case(1):
				
				complete.SetActive(true);
				Restart.SetActive(true);
				Mainmenu.SetActive(true);
				// Next appears only while NextLevel is below 23.
				if(PlayerPrefs.GetInt("NextLevel")<23)
				{	
					Next.SetActive(true);
				}
				audio.PlayOneShot(Success);
				break;
			
			case(2):
				
				Crashed.SetActive(true);					
				Restart.SetActive(true);
				Mainmenu.SetActive(true);
				audio.PlayOneShot(Failed);
				break;
			
			case(3):
				
				Timeup.SetActive(true);
				Restart.SetActive(true);
				Mainmenu.SetActive(true);
				audio.PlayOneShot(Failed);
				break;
		}
		
	}
}
