// Stand-in for the Unity engine: time, screen, input and the application, set by the host each frame.
namespace UnityEngine
{
	public static class Time
	{
		/// <summary>
		/// Fixed at a thirtieth of a second, unlike Unity, which measures each frame's real time.
		/// </summary>
		public static float deltaTime = 1f / 30;
		public static float time;
		internal static float levelStart;

		public static float timeSinceLevelLoad { get { return time - levelStart; } }
	}

	public enum ScreenOrientation { LandscapeLeft, LandscapeRight }

	// The size the game's layout is drawn for.
	public static class Screen
	{
		public static int width = 800, height = 480;
		public static ScreenOrientation orientation;
	}

	public enum KeyCode { Escape = 27 }

	public enum TouchPhase { Began, Moved, Stationary, Ended }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	// A pressed pointer is seen both as mouse button 0 and as touch 0, as on a phone.
	public static class Input
	{
		public static bool pressed;
		public static Vector3 mousePosition;
		public static KeyCode? keyDown, keyUp;
		static bool wasPressed;
		static Vector3 lastPosition;
		internal static Vector3 pressPosition;

		/// <summary>
		/// The button number is ignored here, so every button reads as the one pointer, unlike
		/// Unity, which tells buttons apart.
		/// </summary>
		public static bool GetMouseButton(int button) { return pressed; }
		public static bool GetMouseButtonDown(int button) { return pressed && !wasPressed; }
		public static bool GetMouseButtonUp(int button) { return !pressed && wasPressed; }
		public static bool GetKeyDown(KeyCode key) { return keyDown == key; }
		public static bool GetKeyUp(KeyCode key) { return keyUp == key; }

		public static int touchCount { get { return pressed || wasPressed ? 1 : 0; } }

		public static Touch GetTouch(int index)
		{
			TouchPhase phase = GetMouseButtonDown(0) ? TouchPhase.Began : GetMouseButtonUp(0) ? TouchPhase.Ended
				: mousePosition.x != lastPosition.x || mousePosition.y != lastPosition.y ? TouchPhase.Moved : TouchPhase.Stationary;
			return new Touch { position = mousePosition, phase = phase };
		}

		internal static void EndFrame()
		{
			if (GetMouseButtonDown(0))
				pressPosition = mousePosition;
			wasPressed = pressed;
			lastPosition = mousePosition;
			keyDown = keyUp = null;
		}

		internal static void Reset()
		{
			pressed = wasPressed = false;
			keyDown = keyUp = null;
		}
	}

	public enum RuntimePlatform { OSXEditor = 0, WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }

	public static class Application
	{
		public static int loadedLevel;
		public static RuntimePlatform platform;

		public static void LoadLevel(int index)
		{
			Engine.pendingLevel = index;
		}

		public static void OpenURL(string url)
		{
			Engine.Print("open " + url);
		}

		public static void Quit()
		{
			Engine.Print("quit");
			Engine.quit = true;
		}
	}

	public static class Handheld
	{
		public static void Vibrate()
		{
			Engine.Print("vibrate");
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Engine.Print(message + "");
		}

		// No renderer: nothing is drawn.
		public static void DrawLine(Vector3 start, Vector3 end, Color color = default(Color))
		{
		}
	}
}
