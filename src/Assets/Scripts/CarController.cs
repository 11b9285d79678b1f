/*
 * Drives a wheel-collider car from on-screen gas, brake and gear buttons, picked by raycasting the
 * mouse or touch positions through the camera named "hcamera". Start loads the button sprites and
 * moves the buttons to fixed offsets from the right screen edge. It also reads steering, engine
 * and drive settings from PlayerPrefs and starts a looping idle sound. Update does nothing until
 * isGameStarted(true) is called, and it stops while paused or after game over. Each active frame,
 * the apply_gas and apply_brakes flags set by input become motor or brake torque on wheel
 * colliders 0–3, and engine pitch follows whether gas is held. Collisions with tagged parts call
 * GamePlayScript.SetGameOverWithCrash.
 */
using UnityEngine;

public class CarController : MonoBehaviour
{

    /// <summary>
    /// Indexes 0 and 1 get the steer angle, and 2 and 3 always receive motor torque. Every element
    /// needs a WheelCollider, because GetCollider reads it.
    /// </summary>
    public Transform[] wheels;
    /// <summary>
    /// Two transforms, turned about Y to the steer angle of colliders 0 and 1.
    /// </summary>
    public Transform[] frdisks;
    /// <summary>
    /// Four meshes, indexed like wheels, each spun from its own collider's rpm.
    /// </summary>
    public Transform[] tyre;
	public Transform[] handle;
	private GameObject car;
	/// <summary>
	/// Center_of_Mass is applied in Start and at the top of every active Update.
	/// Center_of_Mass_Break replaces it only on frames where brakes are applied without gas.
	/// </summary>
	public Vector3 Center_of_Mass;
	public Vector3 Center_of_Mass_Break;
	public float power;
	public float brake;
	/// <summary>
	/// Read each frame into steerAngle of colliders 0 and 1. This class never assigns it.
	/// </summary>
	public float steer;
	/// <summary>
	/// True makes gas produce negative motor torque (-0.6); false makes it positive.
	/// </summary>
	public  bool isForwardGear;
	int keypressed;
	public GameObject gas;
	public GameObject breakpad;
	public GameObject gear;
	public GameObject gear_base;
	private Camera hcamera;
	/// <summary>
	/// These flags persist between frames. A press sets them, and they clear only on a release over
	/// the same button or as the touch logic decides. Gas wins if both are set.
	/// </summary>
	bool apply_gas = false;
	bool apply_brakes = false;
	private bool isPaused = false;
	private bool animat = false;
	private CarController carscript;
	private Vector3 v3StartRot;
	private Vector2 v2Axis;
	private float fStartAngle = 0f;
	private bool flag = false;
	private Vector2 lastMousePosition;
    public float totalRotation;
    bool reachedMaxRotation = false;
	bool isMouseUp = false;
	int platform;
	public int i = 0;
	public GameObject backlights;
	private string gearstring = "Forward";
	RaycastHit hit;
	RaycastHit hit2;
	Ray ray;
	/// <summary>
	/// Overwritten in Start from PlayerPrefs "engine", which defaults to 30.
	/// </summary>
	public float enginePower = 30f;
    public float maxSteer = 30f;
    /// <summary>
    /// Recomputed in Start as 270 divided by the stored "steer" value. The default 10 gives 27, and
    /// a stored 0 gives float infinity rather than an exception.
    /// </summary>
    public float divider = 30f;
    bool isGameOver = false;
	public bool isFourWheelDrive = false;
   	bool isCollisionEnable = true;
    bool isGameStart = false;
    string previousCollider = string.Empty;
	public AudioClip sound_carIdle;
    public AudioSource carIdle_audio;
    private Sprite BreakPressed, RacePressed, GearChanged, BreakImage, RaceImage, GearImage;
    /// <summary>
    /// Holds the time of the last collision. Update re-enables collision handling once 0.5 s has
    /// passed since it.
    /// </summary>
    float timeToCollide;
    private Texture2D handleTexture;
    public GameObject tank;
    bool touchDown = false;

	// Use this for initialization
	void Start()
    {

        // Released and pressed sprite pairs for brake and gas, plus the two gear images. They are
        // swapped onto the buttons' SpriteRenderers in Update.
        BreakPressed = (Sprite)Resources.Load("GearAndBreak/Brake-2", typeof(Sprite));
		BreakImage = (Sprite)Resources.Load("GearAndBreak/Brake-1", typeof(Sprite));
		RacePressed = (Sprite)Resources.Load("GearAndBreak/Race-2", typeof(Sprite));
		RaceImage = (Sprite)Resources.Load("GearAndBreak/Race-1", typeof(Sprite));
		GearChanged = (Sprite)Resources.Load("GearAndBreak/reverse", typeof(Sprite));
		GearImage = (Sprite)Resources.Load("GearAndBreak/drive-1", typeof(Sprite));

	    timeToCollide = Time.timeSinceLevelLoad;
        isCollisionEnable = true;
		GetComponent<Rigidbody>().centerOfMass = Center_of_Mass;
		isForwardGear = true;
		apply_gas = false;
		apply_brakes = false;
        platform = (int)Application.platform;
		carscript = (CarController)transform.GetComponent("CarController");
		flag = false;
        isGameStart = false;
	    
		// GameObject.Find returns only active objects, so the three buttons must be active when
		// Start runs; isGameStarted can hide them later.
		gas = GameObject.Find("Gas");
		breakpad = GameObject.Find("Break");
		gear = GameObject.Find("gear");
        
		// Each button keeps its height and depth. Its position is converted to screen space, x is
		// replaced by a Utils.getX offset in from the right edge, and the result is converted
		// back.
		Vector3 desiredposition = Camera.main.WorldToScreenPoint(gas.transform.position);
		desiredposition.x = Screen.width - Utils.getX(70);
		Vector3 worldpoint = Camera.main.ScreenToWorldPoint(desiredposition);
		gas.transform.position = worldpoint;

        tank = GameObject.Find("bus1");

		desiredposition = Camera.main.WorldToScreenPoint(breakpad.transform.position);
		desiredposition.x = Screen.width - Utils.getX(180);
		worldpoint = Camera.main.ScreenToWorldPoint(desiredposition);
		breakpad.transform.position = worldpoint;

		desiredposition= Camera.main.WorldToScreenPoint(GameObject.Find("gear").transform.position);
		desiredposition.x = Screen.width - Utils.getX(80);
		worldpoint = Camera.main.ScreenToWorldPoint(desiredposition);
		GameObject.Find("gear").transform.position = worldpoint;
       
        // hcamera ends up as the last camera named "hcamera". If none exists, Update's
        // ScreenPointToRay throws a NullReferenceException.
        for (int i = 0; i < Camera.allCameras.Length; i++)
        {
            if (Camera.allCameras[i].name == "hcamera")
            {
                hcamera = Camera.allCameras[i];
            }
        }

        divider = 270f / PlayerPrefs.GetInt("steer", 10);
        enginePower = PlayerPrefs.GetInt("engine", 30);
        
        // Four-wheel drive is on only when the stored value is exactly 1; a missing key reads as
        // 0.
        isFourWheelDrive = PlayerPrefs.GetInt("fourwheeldrive") == 1 ? true : false;

        sound_carIdle = (AudioClip)Resources.Load("Sounds/Car Idle", typeof(AudioClip));

        handleTexture = (Texture2D)Resources.Load("handle", typeof(Texture2D));

        // The AudioSource is added at runtime, so each Start adds another. It loops after a 2 s
        // delay, and Update raises or lowers its pitch to imitate engine revs.
        carIdle_audio = transform.gameObject.AddComponent<AudioSource>();
        carIdle_audio.clip = sound_carIdle;
        carIdle_audio.playOnAwake = false;
        carIdle_audio.rolloffMode = AudioRolloffMode.Linear;
        carIdle_audio.volume = 0.6f;
        carIdle_audio.loop = true;
        carIdle_audio.PlayDelayed(2f);
    }

    /// <summary>
    /// Gates all of Update and shows or hides the three buttons together.
    /// </summary>
    public void isGameStarted(bool str)
    {
        isGameStart = str;
        gas.SetActive(str);
        breakpad.SetActive(str);
        gear.SetActive(str);
    }

	// Update is called once per frame
	void Update()
	{

        // While skipped, the wheel colliders keep whatever torques were last assigned. After
        // Pause, that means its strong brake.
        if (!isPaused && !isGameOver && isGameStart)
        {
            ray = hcamera.ScreenPointToRay(Input.mousePosition);
			
			if(Input.touchCount>0)
			{
				ray = hcamera.ScreenPointToRay(Input.GetTouch(0).position);
			}
			
			// Restored every frame, so the braking centre of mass lasts only while brakes are
			// applied.
			GetComponent<Rigidbody>().centerOfMass = Center_of_Mass;
			// Zeroed each frame, so torque comes only from the flags evaluated below.
			power = 0;
			brake = 0;
			int i = 0;
			Touch c;
			int touchCount = Input.touchCount;
			switch (touchCount)
			{
			// On Android or iPhone with no fingers down, both flags clear, even if the finger
			// lifted away from the button.
			case 0:
				if (platform == (int)RuntimePlatform.Android || platform == (int)RuntimePlatform.IPhonePlayer)
				{
					power = 0;
					brake = 0;
					apply_brakes = false;
					apply_gas = false;
				} 
				
				break;
			}
            touchDown = false;
			// Only editor builds use the mouse path; every other platform runs the touch loops in
			// the else branch.
			if (platform == (int)RuntimePlatform.OSXEditor || platform == (int)RuntimePlatform.WindowsEditor)
			{
				ray = hcamera.ScreenPointToRay(Input.mousePosition);
				
				if (Physics.Raycast(ray, out hit))
				{
                    // Gas is checked while the button is held, so touchDown stays true across
                    // frames. Brake and gear react only on the press frame.
                    if (Input.GetMouseButton(0))
                    {
                        if (hit.collider.gameObject.name == "Gas")
                        {
                            apply_gas = true;
                            apply_brakes = false;
                            touchDown = true;
                            gas.GetComponent<SpriteRenderer>().sprite = RacePressed;
                        }
                    }

					if(Input.GetMouseButtonDown(0))
					{
						if (hit.collider.gameObject.name == "Break")
						{
							breakpad.GetComponent<SpriteRenderer>().sprite = BreakPressed;
							backlights.SetActive(true);
							apply_brakes = true;
							apply_gas = false;
							
						}
						if (hit.collider.gameObject.name == "gear")
						{
							if(isForwardGear)
                                gear.GetComponent<SpriteRenderer>().sprite = GearChanged;
							else
                                gear.GetComponent<SpriteRenderer>().sprite = GearImage;

                            isForwardGear = !isForwardGear;
						}
					}
					
					// Flags clear only if the pointer is still over the same button on release.
					// Releasing elsewhere leaves them set.
					if (Input.GetMouseButtonUp(0))
					{
						if(Physics.Raycast(ray, out hit))
						{
							
							if (hit.collider.gameObject.name == "Gas")
							{
                                gas.GetComponent<SpriteRenderer>().sprite = RaceImage;
								power = 0;
								brake = 0;
								apply_brakes = false;
								apply_gas = false;
							}
							if (hit.collider.gameObject.name == "Break")
							{
								breakpad.GetComponent<SpriteRenderer>().sprite = BreakImage;
								backlights.SetActive(false);
								
								power = 0;
								brake = 0;
								apply_brakes = false;
								apply_gas = false;
							}

						}
					}
				}

                // Pitch rises 0.01 per frame while gas is held, until it passes 1.4; from 1.0 that
                // takes about 41 frames to reach about 1.41. Released, it falls 0.02 per frame
                // down to about 1.
                if (touchDown)
                {
                    if (carIdle_audio.pitch <= 1.4f)
                    {
                        carIdle_audio.pitch += 0.01f;
                    }
                }
                else if(!touchDown)
                {
                    if (carIdle_audio.pitch > 1f)
                    {
                        carIdle_audio.pitch -= 0.02f;
                    }
                    else if (carIdle_audio.pitch < 0f)
                    {
                        carIdle_audio.pitch = 0f;
                    }
                }
			}
			else
			{
				// Every touch is raycast. Began presses a button, Ended releases it, and other
				// phases are ignored here.
				while (i < touchCount && !isGameOver)
				{
					c = Input.GetTouch(i);
					
					ray = hcamera.ScreenPointToRay(c.position);
					
					if (Physics.Raycast(ray, out hit))
					{
						
						if (c.phase == TouchPhase.Began)
						{
							if (hit.collider.gameObject.name == "Gas")
							{
								gas.GetComponent<SpriteRenderer>().sprite = RacePressed;
								apply_gas = true;
								apply_brakes = false;
								
							}
							if (hit.collider.gameObject.name == "Break")
							{
								backlights.SetActive(true);
								breakpad.GetComponent<SpriteRenderer>().sprite = BreakPressed;
								apply_brakes = true;
								apply_gas = false;
								
							}
							if (hit.collider.gameObject.name == "gear")
							{
								if(isForwardGear)
                                     gear.GetComponent<SpriteRenderer>().sprite = GearChanged;
								else
                                    gear.GetComponent<SpriteRenderer>().sprite = GearImage;

                                isForwardGear = !isForwardGear;
							}
						}
						if (c.phase == TouchPhase.Ended)
						{
							if (hit.collider.gameObject.name == "Gas")
							{
                                gas.GetComponent<SpriteRenderer>().sprite = RaceImage;
								power = 0;
								brake = 0;
								apply_brakes = false;
								apply_gas = false;
							}
							if (hit.collider.gameObject.name == "Break")
							{
								breakpad.GetComponent<SpriteRenderer>().sprite = BreakImage;
								backlights.SetActive(false);
								
								power = 0;
								brake = 0;
								apply_brakes = false;
								apply_gas = false;
							}
						}
						
					}
					i++;
				}

                //check for touchdown
				touchDown = false;
				i = 0;
				while (i < touchCount  && !isGameOver)
				{
					c = Input.GetTouch(i);
					
					ray = hcamera.ScreenPointToRay(c.position);
					if (Physics.Raycast(ray, out hit))
					{
						if (hit.collider.gameObject.name == "Gas")
						{
							touchDown = true;
							break;
						}
					}
					i++;
				}
				// Both branches need the idle clip playing. While gas is touched and pitch is at
				// most 1.4, gas is re-asserted each frame. Otherwise, with pitch at least 1, gas
				// is dropped but apply_brakes is left unchanged.
				if (carIdle_audio.isPlaying && touchDown)
				{
				    if (carIdle_audio.pitch <= 1.4f)
				    {
				        carIdle_audio.pitch += 0.01f;
				        apply_gas = true;
				        apply_brakes = false;
				    }
				}
                else if (carIdle_audio.isPlaying && !touchDown && carIdle_audio.pitch >= 1f)
				{
					carIdle_audio.pitch -= 0.02f;
					power = 0;
					brake = 0;
					
					apply_gas = false;
				}
			}
			// Gas takes precedence over brakes, and the gear chooses the torque sign.
			if (apply_gas)
			{
				
				if (isForwardGear)
					power = -0.6f;
				else
					power = 0.6f;
				
			}
			else if (apply_brakes)
			{
				
				GetComponent<Rigidbody>().centerOfMass = Center_of_Mass_Break;
				// Brake torque is 7% of the body mass; for example, 1500 kg gives 105.
				brake = GetComponent<Rigidbody>().mass * 0.07f;
				
			}
			
			// For example, forward gear with enginePower 30 gives -0.6 × 30 = -18.
			power = power * enginePower * 1;
			GetCollider(0).steerAngle = steer;
			GetCollider(1).steerAngle = steer;
			if (brake > 0)
			{
                GetCollider(0).brakeTorque =  brake;
                GetCollider(1).brakeTorque = brake;
                GetCollider(2).brakeTorque = brake;
                GetCollider(3).brakeTorque = brake;
				
				GetCollider(2).motorTorque = 0;
				GetCollider(3).motorTorque = 0;
			}
			else
			{
				GetCollider(0).brakeTorque = 0;
				GetCollider(1).brakeTorque = 0;
				GetCollider(2).brakeTorque = 0;
				GetCollider(3).brakeTorque = 0;
				// The rear colliders are always driven; the front ones are driven only with
				// four-wheel drive.
				GetCollider(2).motorTorque = power;
				GetCollider(3).motorTorque = power;
                if (isFourWheelDrive)
                {
                    GetCollider(0).motorTorque = power;
                    GetCollider(1).motorTorque = power;
                }
			}
			
			frdisks[0].localRotation = Quaternion.Euler(0, GetCollider(0).steerAngle, 0f);
			frdisks[1].localRotation = Quaternion.Euler(0, GetCollider(1).steerAngle, 0f);
			
			// rpm × 6 converts revolutions per minute to degrees per second (360/60), so each mesh
			// turns with its collider.
			tyre[0].Rotate(GetCollider(0).rpm * 6 * Time.deltaTime, 0, 0);
			tyre[1].Rotate(GetCollider(1).rpm * 6 * Time.deltaTime, 0, 0);
			tyre[2].Rotate(GetCollider(2).rpm * 6 * Time.deltaTime, 0, 0);
			tyre[3].Rotate(GetCollider(3).rpm * 6 * Time.deltaTime, 0, 0);
            // Re-arms OnCollisionEnter's crash check 0.5 s after the last recorded collision.
            if ((Time.timeSinceLevelLoad - timeToCollide) > 0.5f && !isCollisionEnable)
            {
                isCollisionEnable = true;
            }
			
        }
	}


    /// <summary>
    /// Stops only the idle loop created in Start.
    /// </summary>
    public void stopAllSounds()
    {
        carIdle_audio.Stop();
    }

    
    /// <summary>
    /// Calls GetComponent on every use; n must be 0–3 to match the four wheel slots.
    /// </summary>
    WheelCollider GetCollider(int n)
    {
        return wheels[n].gameObject.GetComponent<WheelCollider>();
    }
    
    /// <summary>
    /// Clears the input flags, applies brake torque of 0.8 × mass to all four wheels (1500 kg gives
    /// 1200), and removes rear drive. Update is skipped while paused, so these values hold.
    /// </summary>
    private void Pause(bool val)
    {
        isPaused = val;
        power = 0;
        brake = 0;
        apply_brakes = false;
        apply_gas = false;
        GetCollider(0).brakeTorque = GetComponent<Rigidbody>().mass * 0.8f;
        GetCollider(1).brakeTorque = GetComponent<Rigidbody>().mass * 0.8f;
        GetCollider(2).brakeTorque = GetComponent<Rigidbody>().mass * 0.8f;
        GetCollider(3).brakeTorque = GetComponent<Rigidbody>().mass * 0.8f;
        GetCollider(2).motorTorque = 0;
        GetCollider(3).motorTorque = 0;
    }

    /// <summary>
    /// Sets the local flag that stops Update.
    /// </summary>
    private void SetGameOverWithCrash(bool val)
    {
        isGameOver = val;
    }

	/// <summary>
	/// Only non-Terrain hits are checked, and only while enabled. Any contact tagged "Collider" on
	/// either side ends the game. The else branch also refreshes the timer, so repeated hits keep
	/// the check disabled until 0.5 s passes with none.
	/// </summary>
	private void OnCollisionEnter(Collision collision)
	{
        if (isCollisionEnable && collision.collider.tag != "Terrain")
        {
            timeToCollide = Time.timeSinceLevelLoad;
            isCollisionEnable = false;
           
            int noOfContacts = collision.contacts.Length;
            for (int v = 0; v < noOfContacts; v++)
            {
                ContactPoint cP = collision.contacts[v];

                    if (cP.thisCollider.tag == "Collider" || cP.otherCollider.tag == "Collider")
                {
                    // The GamePlay object is looked up by tag on each crash, so it must exist
                    // then.
                    GameObject rootObject = GameObject.FindGameObjectWithTag("GamePlay");
                    GamePlayScript sc = rootObject.GetComponent<GamePlayScript>();
                    sc.SetGameOverWithCrash(0);   
                    break;
                }
            }   
        }
        else
        {
            timeToCollide = Time.timeSinceLevelLoad;
        }
    }
    private void OnCollisionStay(Collision collision)
    {
        // Guarded by the static game-over flag, so while resting on Terrain only the first
        // "Collider2" contact sets life to 0 and reports the crash.
        if (collision.collider.tag == "Terrain" && !GamePlayScript.isGameOver)
        {
            int noOfContacts = collision.contacts.Length;
            for (int v = 0; v < noOfContacts; v++)
            {
                ContactPoint cP = collision.contacts[v];

                if (cP.thisCollider.tag == "Collider2" || cP.otherCollider.tag == "Collider2")
                {
                    GameObject rootObject = GameObject.FindGameObjectWithTag("GamePlay");
                    GamePlayScript sc = rootObject.GetComponent<GamePlayScript>();
                    GamePlayScript.life = 0;
                    GamePlayScript.isGameOver = true;
                    sc.SetGameOverWithCrash(0);
                    break;
                }
            }    
        }
    }


    /// <summary>
    /// This and the two helpers below inspect only the first touch and return false when there are
    /// no touches.
    /// </summary>
    private bool isTouchDown()
	{
		if(Input.touchCount > 0)
		{
			if(Input.GetTouch(0).phase==TouchPhase.Began)
			{
				return true;
			}
		}
		return false;
	}
	private bool isTouchMoved()
	{
		if(Input.touchCount > 0)
		{
			if(Input.GetTouch(0).phase==TouchPhase.Moved)
			{
				return true;
			}
		}
		return false;
	}
	
	private bool isTouchEnded()
	{
		if(Input.touchCount > 0)
		{
			if(Input.GetTouch(0).phase==TouchPhase.Ended)
			{
				return true;
			}
		}
		return false;
	}
}
