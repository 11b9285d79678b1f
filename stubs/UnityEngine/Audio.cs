// Stand-in for the Unity engine: sound (no device: a play prints its clip), PlayerPrefs kept in a file, and the Android Java bridge.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public enum AudioRolloffMode { Logarithmic, Linear }

	public class AudioSource : Component
	{
		public AudioClip clip;
		public float pitch = 1, volume = 1;
		public bool loop, playOnAwake = true, isPlaying;
		public AudioRolloffMode rolloffMode;

		public void PlayOneShot(AudioClip sound)
		{
			Engine.Print("sound " + (sound == null ? "" : sound.name));
		}

		public void Play()
		{
			isPlaying = true;
			PlayOneShot(clip);
		}

		public void PlayDelayed(float delay)
		{
			// The delay is ignored and the clip plays at once, where Unity waits delay seconds.
			Play();
		}

		public void Stop()
		{
			isPlaying = false;
		}
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, object> prefs = new Dictionary<string, object>();
		static string file;

		public static int GetInt(string key, int defaultValue = 0) { return prefs.TryGetValue(key, out object v) && v is int ? (int)v : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0) { return prefs.TryGetValue(key, out object v) && v is float ? (float)v : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { return prefs.TryGetValue(key, out object v) && v is string ? (string)v : defaultValue; }
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static void SetFloat(string key, float value) { prefs[key] = value; }
		public static void SetString(string key, string value) { prefs[key] = value; }

		public static void DeleteAll()
		{
			prefs.Clear();
		}

		// Every key, one a line: type, key and value.
		public static IEnumerable<string> Lines()
		{
			return prefs.OrderBy(p => p.Key).Select(p => (p.Value is int ? "int" : p.Value is float ? "float" : "string") + "\t" + p.Key + "\t" + string.Format(CultureInfo.InvariantCulture, "{0}", p.Value));
		}

		public static void Save()
		{
			if (file != null)
				File.WriteAllLines(file, Lines());
		}

		// The file that Save writes; what it holds already is read back.
		public static void Open(string path)
		{
			file = path;
			if (!File.Exists(path))
				return;
			foreach (string[] f in File.ReadAllLines(path).Select(l => l.Split('\t')).Where(f => f.Length == 3))
				prefs[f[1]] = f[0] == "int" ? int.Parse(f[2]) : f[0] == "float" ? float.Parse(f[2], CultureInfo.InvariantCulture) : (object)f[2];
		}
	}

	// Stand-in for the Android Java bridge: each call is printed with its arguments.
	public class AndroidJavaObject
	{
		protected string className;

		public AndroidJavaObject(string className)
		{
			this.className = className;
		}

		public void Call(string methodName, params object[] args)
		{
			Engine.Print("android " + className + "." + methodName + "(" + string.Join(", ", args) + ")");
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}

		public T CallStatic<T>(string methodName, params object[] args)
		{
			Call(methodName, args);
			// Returns a new bridge object of the same class whatever the Java method gives, unlike
			// Unity, which returns that result.
			return (T)(object)new AndroidJavaObject(className);
		}
	}
}
