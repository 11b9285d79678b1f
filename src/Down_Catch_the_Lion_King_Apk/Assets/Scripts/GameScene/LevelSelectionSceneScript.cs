/*
 * Draws an immediate-mode level picker. It shows a sideways-draggable strip of level thumbnails, a
 * highlight over the chosen one, lock icons on levels past the unlocked count, and Back and Play
 * buttons. Start reads the unlocked count from PlayerPrefs and places thumbnails 150 reference
 * units apart. Update turns mouse or first-touch drags into a temporary offset_y; OnGUI adds it
 * when drawing, and it is committed into py on release. Play saves the chosen level and loads
 * scene 2 when that level is unlocked; otherwise it shows LevelLockedDialog.
 */
using UnityEngine;
using System.Collections.Generic;
public class LevelSelectionSceneScript : MonoBehaviour {
	
	/// <summary>
	/// Fixes the thumbnail count and, together with unlockedLevels, the number of locks.
	/// </summary>
	private int totalLevels = 20;
	private Texture2D background1;
	private Texture2D background2;
	private Texture2D selected;
	private Texture2D texture2;
	private Texture2D selectedLevelbg;
	private Texture2D texture_star;
	public Texture2D previuos_button;
	public Texture2D next_button;
	
	private Rect starRect;
	private Rect selectedLevelbgRect;
	
	/// <summary>
	/// Horizontal screen position of each thumbnail's left edge.
	/// </summary>
	private float[] py;
	private float y;
	private float x;
	/// <summary>
	/// Drag offset, applied only while dragging. It is folded into py on release and then reset to
	/// zero.
	/// </summary>
	private float offset_y;
	
	private Vector3 difference;
	private Vector3 startx;
	
	private Rect rect1;
	private Rect rect2;
	private Rect rect3;
	private Rect lockRect;
 
	private int selectedIndex;
	private int unlockedLevels;
	
	private List<Texture2D> level_array;
	private List<Texture2D> lock_array;
	private List<Rect> rect_array;

	public GUISkin skin_button_back;
	public GUISkin skin_button_play;
	public GUISkin font_levelselection;
	private int totalCash;
	private int totalCoins;
	
	private LevelLockedDialog dialog;

	public AudioClip sound_touch;
	void Start () 
	{
       
		dialog = new LevelLockedDialog();
		Screen.orientation = ScreenOrientation.LandscapeRight;
		// A missing key also reads as 0, so on first run level 1 becomes unlocked.
		if(PlayerPrefs.GetInt("levels",0) == 0)
		{
		   PlayerPrefs.SetInt("levels",1);
		}
		
		totalCash = PlayerPrefs.GetInt ("cash");
		totalCoins = PlayerPrefs.GetInt ("coins");
		unlockedLevels = PlayerPrefs.GetInt ("levels");
		level_array = new List<Texture2D>();
		rect_array  = new List<Rect>();
		lock_array  = new List<Texture2D>();
	
	    background1 = (Texture2D)Resources.Load ("Level Selection/bg_levelselection_background1", typeof(Texture2D));
		background2 = (Texture2D)Resources.Load ("Level Selection/bg_levelselection_background2", typeof(Texture2D));
        selected = (Texture2D)Resources.Load ("Level Selection/Levels/01", typeof(Texture2D));
        selectedLevelbg = (Texture2D)Resources.Load ("Level Selection/Screens/1", typeof(Texture2D));
        texture2 = (Texture2D)Resources.Load ("Level Selection/stats", typeof(Texture2D));
		texture_star = (Texture2D)Resources.Load ("Level Selection/smallstar", typeof(Texture2D));
		font_levelselection = (GUISkin)Resources.Load ("GUISkins/Level Selection/Font_LevelSelection", typeof(GUISkin));
		// The font scales with screen width: 22 at 800 px, 44 at 1600 px.
		font_levelselection.label.fontSize = (int)getX(22);
		rect1 = new Rect (0,0,Screen.width,Screen.height);
		rect2 = new Rect (0,0,Utils.getX(background2.width),Utils.getY(background2.height));
		// The lock icon is 32x42 scaled and then reduced by 1.5. OnGUI resets its x for each lock.
		lockRect = new Rect(Utils.getX(200),Utils.getY(240),Utils.getX(32)/1.5f,Utils.getX(42)/1.5f);
		selectedLevelbgRect = new Rect(0,0,Utils.getX(800),Utils.getY(480));
		starRect = new Rect (0,0,getX(texture_star.width)/1.1f,getY(texture_star.height)/1.1f);
	    rect3 = new Rect (0,0,getX(130),getY(110));
		for(int i = 1 ; i <= totalLevels ; i++)
		{
           level_array.Add((Texture2D)Resources.Load ("Level Selection/Levels/"+i, typeof(Texture2D)));
		}

		// Adds one lock per locked level. With 5 of 20 unlocked, there are 15 entries, for levels
		// 6 to 20. With all unlocked, the list is empty.
		for(int i = unlockedLevels + 1 ; i <= totalLevels ; i++)
		{
			lock_array.Add((Texture2D)Resources.Load ("lock", typeof(Texture2D)));
		}
		
		py = new float[level_array.Count];
		// Thumbnails start 20 reference units in and step by 150. On an 800 px screen they sit at
		// 20, 170, 320, and the last at 20 + 19*150 = 2870.
		y = getX (20);

		for(int i = 0 ; i < level_array.Count ; i++)
		{
			py[i] = y;
		    rect_array.Add(new Rect(0,py[i],rect3.width,rect3.height));
		    y += getX (150);
		    
		}
		selectedIndex = 0;
        x = 0;
		PlayerPrefs.Save();
		skin_button_play.label.fontSize = (int)Utils.getX(20);
	}

	private void Update()
	{
		if(!dialog.isShown)
		{
			if((Input.GetMouseButtonDown(0)) || isTouchDown ())
			{
				startx = Input.mousePosition;
			}
			if(Input.GetMouseButton(0) || isTouchMoved())
			{
				difference = -(startx - Input.mousePosition);
				Debug.Log(difference);
				// The strip may not move further than these bounds: the first thumbnail stays at
				// or left of 20 units and the last at or right of 600. Outside them, offset_y
				// keeps its last accepted value.
				if(difference.x +  py[0] <= getX(20) && difference.x + py[py.Length-1] >= getX(600))
				{
					offset_y = difference.x;
				}
			}
		    else if(Input.GetMouseButtonUp(0) || isTouchEnded())
			{
					if(level_array.Count > 0)
					{
			    	  for(int i = 0 ; i < level_array.Count ; i++)
					  {
						  py[i] += offset_y;

						  Rect temp = rect_array[i];
						  // The y value is flipped because GUI rects count from the top. A release
						  // counts as a tap only if the drag moved less than 2 units.
						  if(temp.Contains(new Vector3(Input.mousePosition.x,Screen.height  - Input.mousePosition.y,Input.mousePosition.z)) && Mathf.Abs(difference.x) < getX(2))
						  {
						 
								// For index 0 the path ends in 01; for index 9 it ends in 010.
								selected =  (Texture2D)Resources.Load ("Level Selection/Levels/0"+(i+1), typeof(Texture2D));
								selectedLevelbg = (Texture2D)Resources.Load ("Level Selection/Screens/"+(i+1), typeof(Texture2D));
								selectedIndex = i;
						        Play_ButtonClickSound();
						    }
						
					   }
					}
			
				offset_y = 0;
				startx = Vector3.zero;
		     }
       }
   }
	void OnGUI()
	{

		// Every control drawn before the dialog is disabled. GUI.enabled is restored just before
		// the dialog draws itself.
		if(dialog.isShown)
			GUI.enabled = false;
		

		GUI.DrawTexture(rect1,background1);


		for(int i = 0 ; i < level_array.Count ; i++)
		{
			GUI.DrawTexture(new Rect(py[i] + offset_y,Utils.getY(200),rect3.width,rect3.height),level_array[i]);
			// Refreshing rect_array each frame lets Update hit-test against the positions actually
			// drawn.
			rect_array[i] = new Rect(py[i] + offset_y,Utils.getY(200),rect_array[i].width,rect_array[i].height);
		}

		GUI.DrawTexture(rect_array[selectedIndex],selected);
	
		
	    for(int i = 0 ; i < lock_array.Count ; i++)
	    {
		    // Lock i covers level index i + unlockedLevels, and its icon sits 50 units right of
		    // that thumbnail's left edge.
		    lockRect.x = rect_array[i + unlockedLevels].x + Utils.getX(50);
		    GUI.DrawTexture(lockRect,lock_array[i]);
	    }

		GUI.skin = skin_button_back;
		if(GUI.Button(new Rect((getX(80)),(Screen.height - (getY(80))),getX(skin_button_back.button.normal.background.width),getY(skin_button_back.button.normal.background.height)),string.Empty))
		{
			Play_ButtonClickSound();
			Application.LoadLevel(0);
		}

		GUI.skin = skin_button_play;
		if(GUI.Button(new Rect((Screen.width - getX(180)),(Screen.height - (getY(80))),getX(skin_button_play.button.normal.background.width),getY(skin_button_play.button.normal.background.height)),string.Empty))
		{
			Play_ButtonClickSound();
			// selectedIndex is zero-based, so with 3 levels unlocked, indices 0 to 2 can be
			// played.
			if(selectedIndex < unlockedLevels)
			{
				// The stored value is offset by 4, so the first level saves 4.
				PlayerPrefs.SetInt("level",(selectedIndex + 4));
				PlayerPrefs.Save();
			    Application.LoadLevel(2);

			}
			else
			{
			   dialog.Show();
			}
			
		}

		GUI.skin = skin_button_play;
		if(dialog.isShown)
		{
				GUI.enabled = true;
				dialog.OnGUI();
		}
		  
	  
		
	}

	private float getX(float valX)//xvalue
	{
		// Maps an 800-wide reference layout to the screen, so 400 gives half the screen width.
		// getY does the same against 480.
		float val = (valX / 800)*100;
		return (val/100)*Screen.width;
	}

	private float getY(float valY)//yvalue
	{
		float val = (valY / 480)*100;
		return (val/100)*Screen.height;
	}
	private bool isTouchDown()
	{
		if(Input.touchCount > 0)
		{
			// Only the first touch is read.
			if(Input.GetTouch(0).phase == TouchPhase.Began)
				return true;
			
		}
		
		return false;
	}
	
	private bool isTouchMoved()
	{
		if(Input.touchCount > 0)
		{
			if(Input.GetTouch(0).phase == TouchPhase.Moved)
				return true;
		}
		
		
		return false;
	}
	
	private bool isTouchEnded()
	{
		if(Input.touchCount > 0)
		{
			if(Input.GetTouch(0).phase == TouchPhase.Ended)
				return true;
		}
		return false;
	}

	
	private void Play_ButtonClickSound()
	{
		audio.PlayOneShot(sound_touch);
	}
}
