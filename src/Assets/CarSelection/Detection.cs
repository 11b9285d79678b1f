/*
 * Casts a ray 20 units along this object's local down axis each frame. While it hits an object
 * named "Parking" and play is not crashed, over or paused, OnGUI shrinks a progress bar. When the
 * bar is empty, it sends SetGameOverWithCrash with 1 to the object tagged "GamePlay". Any miss
 * resets the bar to full width and start to the current time.
 */
using UnityEngine;

public class Detection : MonoBehaviour
{
	public bool startDetection = false;
	private Texture2D loading1;
	private Texture2D loading2;
	public float start;
	Rect rect1;
	int layerMask = 8;
	RaycastHit hit;
	// Use this for initialization
	void Start ()
	{
		startDetection = false;
		start = Time.time;
		loading1 = (Texture2D)Resources.Load ("GamePlay/loading1", typeof(Texture2D));
		loading2 = (Texture2D)Resources.Load ("GamePlay/loading2", typeof(Texture2D));
		rect1 = new Rect (Screen.width / 2 - Utils.getX (116) / 2, Utils.getY (100), Utils.getX (116), Utils.getY (20));
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (!GamePlayScript.isCrashed && !GamePlayScript.isGameOver && !GamePlayScript.isGamePaused) {
			Vector3 fwd = transform.TransformDirection (Vector3.up);
			startDetection = false;
			if ((Physics.Raycast (transform.position, -fwd, out hit, 20))) {
				if (hit.collider.name == "Parking" && !GamePlayScript.isCrashed && !GamePlayScript.isGameOver) {
					Debug.DrawLine (transform.position, hit.point);
					startDetection = true;
				} else {
					startDetection = false;
					start = Time.time;
					rect1.width = Utils.getX (116);
				}
			} else if (hit.collider == null && !startDetection) {
				start = Time.time;
				rect1.width = Utils.getX (116);
				startDetection = false;
			} else {
				start = Time.time;
				rect1.width = Utils.getX (116);
				startDetection = false;
			}
		}
	}

	private void OnGUI ()
	{
		if (startDetection && !GamePlayScript.isCrashed && !GamePlayScript.isGameOver && !GamePlayScript.isGamePaused) {
			if (rect1.width > 0) {
				// The bar shrinks per OnGUI call rather than per second, so its speed depends on
				// how often OnGUI runs. In unscaled units, 116 / 0.4 gives about 290 calls to
				// empty it.
				rect1.width -= Utils.getX (0.4F);
				GUI.DrawTexture (new Rect (Screen.width / 2 - Utils.getX (116) / 2, Utils.getY (100), Utils.getX (116), Utils.getY (20)), loading1);
				// The texture coordinates crop loading2 to the remaining fraction, so the bar is
				// cut off rather than squashed.
				GUI.DrawTextureWithTexCoords (rect1, loading2, new Rect (0f, 0f, rect1.width / Utils.getX (116), 1f));
			} else {
				startDetection = false;
				GameObject myCar = GameObject.FindGameObjectWithTag ("GamePlay");
				myCar.SendMessage ("SetGameOverWithCrash", 1);
			}
		}

	}
}
