/*
 * Tracks level time against a set duration and ends the game when that time runs out. Elapsed
 * seconds are Time.timeSinceLevelLoad minus the start mark and the total paused time. For that
 * reason Pause and Resume must be called in pairs. OnGUI writes the seconds into the DisplayTime
 * text mesh each frame. Through Toggle, it sets GamePlayScript.isGameOver and sends
 * SetGameOverWithCrash with TIMEOVER to the object tagged GamePlay. SetTimeDuration must run
 * before the bar width is computed, since offsetx comes from it.
 */
using UnityEngine;

public class GameTimer : MonoBehaviour 
{
    private double start;
    /// <summary>
    /// The seconds value at which Toggle last fired. With timeDelay 30, Toggle fires at 30, then at
    /// 60.
    /// </summary>
    private double startTime;
    private double seconds;
    private bool isStarted;
    private double start_paused_seconds;
    /// <summary>
    /// Total time spent paused. Resume adds to it, and every elapsed-time calculation subtracts it.
    /// </summary>
    private double paused_seconds;
	public bool isPaused ;
    private float timeDelay;
	/// <summary>
	/// Bar pixels lost per second, set by SetTimeDuration. A 200-pixel bar over 40 seconds gives 5.
	/// </summary>
	private float offsetx;
    public GameObject timetext ; 
   
	public Texture2D texture_gameplay_timebar_clock;
	public Texture2D texture_gameplay_timebar;
	public Texture2D texture_gameplay_timerbar_back;
	
	private Rect timebar_rect;
	void Awake()
	{
		texture_gameplay_timebar_clock = (Texture2D)Resources.Load ("GamePlay/timebar_clock", typeof(Texture2D));
		texture_gameplay_timebar       = (Texture2D)Resources.Load ("GamePlay/timebar", typeof(Texture2D));
		texture_gameplay_timerbar_back = (Texture2D)Resources.Load ("GamePlay/timebar_back", typeof(Texture2D));
		// Both the width and the height go through Utils.getX, so the bar's height follows the
		// horizontal scale.
		timebar_rect = new Rect(Utils.getX(525),Utils.getY(25),Utils.getX(texture_gameplay_timebar.width),Utils.getX(texture_gameplay_timebar.height));
    }

	void Start ()
	{
		timetext = GameObject.Find ("DisplayTime");
	}

	public void ResetTime()
	{
			timebar_rect.width = Utils.getX(texture_gameplay_timebar.width);
		    this.start = Time.timeSinceLevelLoad;
	}

    void OnGUI()
    {
        GUI.depth = 2;	
	  if (!GamePlayScript.isGameOver)
       {
		timetext.GetComponent<TextMesh>().text = this.seconds.ToString()+" Sec";
        }
        // Toggle runs before the isGameOver check, so it advances startTime even on a frame where
        // the game is already over. The message is sent only on the first firing.
        if (Toggle() && !GamePlayScript.isGameOver)
        {
            GamePlayScript.isGameOver = true;
            GameObject.FindGameObjectWithTag("GamePlay").SendMessage("SetGameOverWithCrash",GamePlayScript.enumGameOver.TIMEOVER);
        }			      
     }
	
	private void DrawBackground(float x,float y,Texture2D texture_,float offsetX,float offsetY)
	{
		offsetX = texture_.width * (offsetX/100.0f);
		// offsetY is a percentage of the texture height that stretches the drawn height. For
		// example, 10 on a 50-pixel texture adds 5.
		offsetY = texture_.height * (offsetY/100.0f);
		GUI.DrawTexture(new Rect(Utils.getX(x),Utils.getY(y),Utils.getX(texture_.width),Utils.getY((texture_.height + offsetY))),texture_);
	}
	
   private void DrawTimeBarBackground(float x,float y,Texture2D texture_,float offsetX,float offsetY)
	{
		offsetX = Utils.getX(texture_.width) * (offsetX/100.0f);
		offsetY = Utils.getY(texture_.height) * (offsetY/100.0f);
        if (!isPaused && !GamePlayScript.isGameOver && this.isStarted)
        {
			// The bar shrinks by offsetx for each running second and reaches zero when elapsed
			// time equals timeDelay. With 200 px and 40 s, after 10 s the width is 200 - 50 = 150
			// before scaling.
			timebar_rect.width = Utils.getX(texture_gameplay_timebar.width) - Utils.getX(this.offsetx) * (float)(Time.timeSinceLevelLoad - this.start - this.paused_seconds);
        }
		GUI.DrawTexture(timebar_rect,texture_);
	}

    public void reset()
    {
		ResetTime();
        this.isStarted = false;
        this.isPaused = false;
        this.start_paused_seconds = 0;
        this.paused_seconds = 0f;
        this.start = Time.timeSinceLevelLoad ;
        this.startTime = 0;

    }
    public void StartTime()
    {
        // reset runs first so pause totals from an earlier run do not carry over. isStarted then
        // lets the bar shrink.
        this.reset();
        this.startTime = 0;
        this.start = Time.timeSinceLevelLoad;
        this.isStarted = true;

    }

    public void Pause()
    {
        // Marks when the pause began. Resume adds the time since this mark to paused_seconds.
        this.start_paused_seconds = Time.timeSinceLevelLoad;
        this.isPaused = true;
    }

    public void Resume()
    {
        this.isPaused = false;
        this.paused_seconds += Time.timeSinceLevelLoad - this.start_paused_seconds;
    }

    public void SetTimeDuration(float t)
    {
        this.timeDelay = t;
		this.offsetx = texture_gameplay_timebar.width/timeDelay;
    }
    public void Increment(float t)
    {
        // Moving start forward removes t from the elapsed time. If start would land in the future,
        // the whole timer resets instead.
        this.start += t;
        if (this.start > Time.timeSinceLevelLoad)
            this.reset();
    }

    public void Decrement(float t)
    {
        // Moving start back adds t to the elapsed time. A start below zero resets the timer.
        this.start -= t;
        if (this.start < 0)
            this.reset();
    }

    public int GetElapsedTime()
    {
        if (!this.isPaused)
        {
            // While paused, the method returns the value cached by the last unpaused call,
            // truncated to int.
            this.seconds = Time.timeSinceLevelLoad - this.start - this.paused_seconds;
            return (int)this.seconds; 
        }
        else return (int)this.seconds;
    }



    public bool Toggle()
    {
        if (!this.isPaused)
        {
            // The value is truncated to whole seconds before the comparison. With timeDelay 30, it
            // returns true on the first frame that reaches 30 and records 30 as startTime.
            this.seconds = (int)(Time.timeSinceLevelLoad - this.start - this.paused_seconds);
            if (this.seconds - this.startTime >= this.timeDelay)
            {
                this.startTime = this.seconds;
                return true;
            }
            else return false;
        }

        else
            return false;
    }

}
