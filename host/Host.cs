// The host: plays the Unity player's part. It starts a scene, runs frames, and takes the player's taps as typed commands.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Host
{
	/// <summary>
	/// Prefs are loaded before the first scene and written back once the loop ends, by end of input
	/// or by quit. The optional first argument picks the starting scene, 0 when absent.
	/// </summary>
	public static void Main(string[] args)
	{
		PlayerPrefs.Open("PlayerPrefs.txt");
		Application.platform = RuntimePlatform.Android;
		Start(args.Length > 0 ? int.Parse(args[0]) : 0);
		string line;
		// Engine.quit is tested before each read, so a quit ends the loop without waiting for
		// another line.
		while (!Engine.quit && (line = Console.ReadLine()) != null)
			Command(line);
		PlayerPrefs.Save();
	}

	public static void Start(int scene)
	{
		Scenes.Register();
		// A level played straight from its index, as in the editor, drives the car chosen last, or the first one.
		if (scene >= 4 && scene <= 23 && PlayerPrefs.GetString("selected_car") == "")
			PlayerPrefs.SetString("selected_car", "taxi1");
		Engine.Load(scene);
		Engine.Frame();
	}

	public static void Command(string line)
	{
		// Splitting on any whitespace and dropping empties makes '  tap   10 20 ' read as tap, 10,
		// 20; a blank line is ignored.
		string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0)
			return;
		// A bad number, a missing word or an unknown key name is caught below and reported as
		// unreadable; other exceptions pass on.
		try {
			Vector2 p;
			switch (w[0]) {
			case "tap":
				if (Point(w, out p)) {
					Pointer(true, p);
					Pointer(false, p);
					Engine.Frame();
				}
				break;
			case "press":
				if (Point(w, out p))
					Pointer(true, p);
				break;
			case "release":
				// mousePosition counts y from the bottom, so it is turned back into top-left
				// pixels before Pointer flips it again: a press at 100 is held as 380 and released
				// at 100.
				Pointer(false, new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y));
				break;
			case "drag":
				Vector2 a = new Vector2(Number(w[1]), Number(w[2])), b = new Vector2(Number(w[3]), Number(w[4]));
				// Eleven pressed frames at tenths of the way: 0 0 100 0 gives x 0, 10, ..., 100.
				// The pointer stays pressed until release.
				for (int i = 0; i <= 10; i++)
					Pointer(true, new Vector2(a.x + (b.x - a.x) * i / 10, a.y + (b.y - a.y) * i / 10));
				break;
			case "key":
				Input.keyDown = (KeyCode)Enum.Parse(typeof(KeyCode), w[1]);
				Engine.Frame();
				Input.keyUp = (KeyCode)Enum.Parse(typeof(KeyCode), w[1]);
				Engine.Frame();
				break;
			case "wait":
				// A count of zero or less runs no frame; a quit during the wait stops it early.
				for (int i = int.Parse(w[1]); i > 0 && !Engine.quit; i--)
					Engine.Frame();
				break;
			case "move":
				GameObject go = GameObject.Find(w[1]);
				if (go == null)
					Engine.Print("nothing named " + w[1]);
				else {
					go.transform.position = new Vector3(Number(w[2]), Number(w[3]), Number(w[4]));
					Engine.Frame();
				}
				break;
			case "look":
				Look();
				break;
			case "prefs":
				foreach (string pref in PlayerPrefs.Lines())
					Engine.Print(pref);
				break;
			case "quit":
				Engine.quit = true;
				break;
			default:
				Engine.Print("unknown command: " + w[0]);
				break;
			}
		} catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException) {
			Engine.Print("cannot read: " + line);
		}
	}

	static float Number(string s)
	{
		// Invariant culture, so 1.5 reads the same whatever the system's decimal separator.
		return float.Parse(s, CultureInfo.InvariantCulture);
	}

	// The pointer at p (screen pixels from the top left), pressed or not, for one frame.
	static void Pointer(bool pressed, Vector2 p)
	{
		Input.pressed = pressed;
		// With the 480-pixel screen, p.y 100 becomes a mousePosition y of 380, counted up from the
		// bottom.
		Input.mousePosition = new Vector3(p.x, Screen.height - p.y, 0);
		Engine.Frame();
	}

	// X Y, or the centre of a GUI button, texture or label of the last frame, or of an active object with a collider.
	static bool Point(string[] w, out Vector2 p)
	{
		float x;
		// X Y is taken only when at least two words follow and the first is a number; 'tap 10'
		// alone is read as a name.
		if (w.Length > 2 && float.TryParse(w[1], NumberStyles.Float, CultureInfo.InvariantCulture, out x)) {
			p = new Vector2(x, Number(w[2]));
			return true;
		}
		string name = string.Join(" ", w.Skip(1));
		// OrderBy is stable and puts buttons first, so a button wins over a label of the same
		// name. GUIItem is a struct, so no match gives an item whose name is null.
		GUIItem item = GUI.items.OrderBy(g => g.kind != "button").FirstOrDefault(g => g.name == name);
		GameObject go = Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy && o.GetComponent<Collider>());
		// A GUI item is preferred to an object. An object's world x, y are its screen point from
		// the bottom, flipped here to top-left.
		p = item.name != null ? new Vector2(item.rect.x + item.rect.width / 2, item.rect.y + item.rect.height / 2)
			: go != null ? new Vector2(go.transform.position.x, Screen.height - go.transform.position.y) : new Vector2();
		if (item.name == null && go == null)
			Engine.Print("nothing named " + name);
		return item.name != null || go != null;
	}

	// The last frame's GUI, then the active objects and their state.
	static void Look()
	{
		// Rects are printed rounded to whole pixels, in the top-left coordinates that tap X Y
		// takes.
		foreach (GUIItem g in GUI.items)
			Engine.Print(string.Format(CultureInfo.InvariantCulture, "{0} {1} at {2:0},{3:0} size {4:0}x{5:0}{6}", g.kind, g.name, g.rect.x, g.rect.y, g.rect.width, g.rect.height, g.enabled ? "" : " disabled"));
		foreach (GameObject o in Engine.objects.Where(o => o.activeInHierarchy)) {
			string s = "object " + o.name + " " + o.transform.position;
			if (o.GetComponent<Collider>())
				s += string.Format(CultureInfo.InvariantCulture, " screen {0:0},{1:0}", o.transform.position.x, Screen.height - o.transform.position.y);
			TextMesh text = o.GetComponent<TextMesh>();
			SpriteRenderer sprite = o.GetComponent<SpriteRenderer>();
			WheelCollider wheel = o.GetComponent<WheelCollider>();
			CarController car = o.GetComponent<CarController>();
			if (text)
				s += " text " + text.text;
			if (sprite && sprite.sprite)
				s += " sprite " + sprite.sprite.name;
			if (wheel)
				s += string.Format(CultureInfo.InvariantCulture, " motor {0:0.##} brake {1:0.##} steer {2:0.##}", wheel.motorTorque, wheel.brakeTorque, wheel.steerAngle);
			if (car)
				s += string.Format(CultureInfo.InvariantCulture, " steer {0:0.##} gear {1}", car.steer, car.isForwardGear ? "forward" : "reverse");
			Engine.Print(s);
		}
	}
}
