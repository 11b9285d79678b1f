// Stand-in for the iTween tweening plug-in, written from the game's calls: linear moves and rotations, shakes,
// and the oncomplete message; a tween is a component on the object it moves, as in iTween.
using System.Collections;
using UnityEngine;

/// <summary>
/// Each call adds a component that waits out the delay, steps the object each Update and, unless it
/// ping-pongs, removes itself at the end.
/// </summary>
public class iTween : MonoBehaviour
{
	public enum EaseType { easeInOutBounce }
	public enum LoopType { pingPong }

	private string kind;
	private Hashtable args;
	private float delay, time, elapsed;
	private bool running;
	private Vector3 from, to, shaken;
	private Quaternion fromRotation, toRotation;
	private System.Random random = new System.Random();

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		// An odd count silently drops the last argument here, where iTween logs an error and
		// returns null.
		for (int i = 0; i + 1 < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "move", args); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, "rotate", args); }
	public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, "shakePosition", args); }
	public static void ShakeRotation(GameObject target, Hashtable args) { Launch(target, "shakeRotation", args); }

	private static void Launch(GameObject target, string kind, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = args;
		tween.delay = Number("delay", args, 0);
		tween.time = Number("time", args, 1);
	}

	private static float Number(string key, Hashtable args, float fallback)
	{
		return args.Contains(key) ? System.Convert.ToSingle(args[key]) : fallback;
	}

	private void Update()
	{
		if (delay > 0) {
			delay -= Time.deltaTime;
			return;
		}
		if (!running) {
			running = true;
			from = transform.position;
			to = new Vector3(Number("x", args, from.x), Number("y", args, from.y), Number("z", args, from.z));
			fromRotation = transform.localRotation;
			toRotation = args.Contains("rotation") ? Quaternion.Euler((Vector3)args["rotation"]) : fromRotation;
		}
		elapsed += Time.deltaTime;
		// Any easetype is ignored, so every tween is linear, unlike iTween, whose default ease is
		// easeOutExpo.
		float t = Mathf.Clamp(elapsed / time, 0, 1);
		if (kind == "move") {
			transform.position = Vector3.Lerp(from, to, t);
		} else if (kind == "rotate") {
			transform.localRotation = Quaternion.Lerp(fromRotation, toRotation, t);
		} else {
			// A shake: up to the given amounts, less as it ends, then put back.
			Vector3 amount = new Vector3(Number("x", args, 0), Number("y", args, 0), Number("z", args, 0)) * (1 - t);
			Vector3 offset = new Vector3(amount.x * Random(), amount.y * Random(), amount.z * Random());
			if (kind == "shakePosition")
				transform.position += offset - shaken;
			else
				transform.localRotation = transform.localRotation * Quaternion.Inverse(Quaternion.Euler(shaken)) * Quaternion.Euler(offset);
			shaken = offset;
		}
		if (t < 1)
			return;
		if (args.Contains("looptype") && args["looptype"].Equals(LoopType.pingPong)) {
			elapsed = 0;
			Vector3 v = from;
			from = to;
			to = v;
			Quaternion q = fromRotation;
			fromRotation = toRotation;
			toRotation = q;
			return;
		}
		if (args.Contains("oncomplete"))
			(args.Contains("oncompletetarget") ? (GameObject)args["oncompletetarget"] : gameObject).SendMessage((string)args["oncomplete"]);
		Destroy(this);
	}

	private float Random()
	{
		return (float)random.NextDouble() * 2 - 1;
	}
}
