// Stand-in for the Unity engine: immediate-mode GUI, recorded for the frame, and the art the project lacks as blank placeholders.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct GUIItem
	{
		public string kind, name;
		public Rect rect;
		public bool enabled;
	}

	public static class GUI
	{
		public static GUISkin skin;
		public static bool enabled = true;
		public static int depth;
		public static List<GUIItem> items = new List<GUIItem>();
		static bool clickTaken;

		internal static void BeginFrame()
		{
			items.Clear();
			clickTaken = false;
		}

		static void Record(string kind, string name, Rect rect)
		{
			items.Add(new GUIItem { kind = kind, name = name, rect = rect, enabled = enabled });
		}

		public static void DrawTexture(Rect position, Texture image)
		{
			Record("texture", image == null ? null : image.name, position);
		}

		public static void DrawTextureWithTexCoords(Rect position, Texture image, Rect texCoords)
		{
			DrawTexture(position, image);
		}

		public static void Label(Rect position, string text)
		{
			Record("label", text, position);
		}

		// True where the pointer is released, when press and release both fell inside it, and no button before it took the click.
		public static bool Button(Rect position, string text)
		{
			Record("button", skin == null ? text : skin.name, position);
			Vector3 p = Input.mousePosition, q = Input.pressPosition;
			bool click = enabled && !clickTaken && Input.GetMouseButtonUp(0)
				&& position.Contains(new Vector2(p.x, Screen.height - p.y)) && position.Contains(new Vector2(q.x, Screen.height - q.y));
			clickTaken |= click;
			return click;
		}
	}

	public enum FontStyle { Normal, Bold }

	public class GUIStyleState
	{
		public Texture2D background = new Texture2D();
	}

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState(), active = new GUIStyleState();
		public int fontSize;
		public FontStyle fontStyle;
	}

	public class GUISkin : Object
	{
		public GUIStyle button = new GUIStyle(), label = new GUIStyle();
	}

	public class Texture : Object
	{
		public int width = 100, height = 50;
	}

	public class Texture2D : Texture
	{
	}

	public class Sprite : Object
	{
	}

	public class AudioClip : Object
	{
	}

	public class GUITexture : Component
	{
		public Texture texture;
		public Rect pixelInset;
	}

	public class TextMesh : Component
	{
		public string text;
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
	}

	public class Light : Component
	{
		public float intensity = 1;
	}

	public class Animation : Component
	{
		public string playing;

		public void Play(string clip)
		{
			playing = clip;
		}
	}

	public static class Resources
	{
		static Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		// The art is missing: a blank placeholder of the type, named after the path's last part, the same one for the same path.
		public static Object Load(string path, Type type)
		{
			Object asset;
			if (!loaded.TryGetValue(type.Name + ":" + path, out asset)) {
				asset = (Object)Activator.CreateInstance(type);
				asset.name = path.Substring(path.LastIndexOf('/') + 1);
				loaded[type.Name + ":" + path] = asset;
			}
			return asset;
		}
	}
}
