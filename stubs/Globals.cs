// Stand-in for UnityEngine's globals: Time, Input, Screen, Application, PlayerPrefs, RenderSettings,
// Debug, GUI, Event and Graphics, and WaitForSeconds. Input and Screen are set by the host; what a
// person would see or hear is recorded by the frame loop.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1;
	}

	public static class Screen
	{
		public static int width = 768, height = 1024;
		public static bool showCursor = true;
	}

	public static class Input
	{
		/// <summary>In pixels, origin bottom left.</summary>
		public static Vector3 mousePosition;
		internal static bool left, leftBefore;
		internal static KeyCode? key, keyBefore;

		/// <summary>For the host: the pointer and the left button for the next frame.</summary>
		public static void SetMouse(float x, float y, bool leftDown)
		{
			mousePosition = new Vector3(x, y, 0);
			left = leftDown;
		}

		/// <summary>For the host: the key held in the next frame, or none.</summary>
		public static void SetKey(KeyCode? held) { key = held; }

		public static bool GetMouseButton(int button) { return button == 0 && left; }

		public static bool GetMouseButtonDown(int button) { return button == 0 && left && !leftBefore; }

		public static bool GetKey(string name) { return key.HasValue && key.Value.ToString().ToLowerInvariant() == name; }

		public static bool GetKeyUp(KeyCode k) { return keyBefore == k && key != k; }

		/// <summary>No keyboard axes are driven.</summary>
		public static float GetAxis(string axisName) { return 0; }

		public static int touchCount { get { return 0; } }
	}

	public static class Application
	{
		/// <summary>This is a built player, not the editor.</summary>
		public static bool isEditor { get { return false; } }

		public static void LoadLevel(string name) { FrameLoop.levelToLoad = name; }

		/// <summary>Recorded; nothing is opened.</summary>
		public static void OpenURL(string url) { FrameLoop.Record("url", url, 0); }
	}

	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

		public static void SetInt(string key, int value) { ints[key] = value; }

		public static int GetInt(string key) { int v; return ints.TryGetValue(key, out v) ? v : 0; }
	}

	public static class RenderSettings
	{
		public static bool fog;
		public static Color fogColor;
	}

	public static class Debug
	{
		public static void Log(object message) { FrameLoop.Record("log", message == null ? "Null" : message.ToString(), 0); }
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>Each draw is recorded with its rect (origin top left) and the alpha of GUI.color.</summary>
	public static class GUI
	{
		public static Color color = Color.white;

		public static void Box(Rect position, string text, GUIStyle style) { FrameLoop.Draw("Box", position, text); }

		public static void Box(Rect position, Texture image, GUIStyle style) { FrameLoop.Draw("Box", position, image.name); }

		public static void Label(Rect position, string text, GUIStyle style) { FrameLoop.Draw("Label", position, text); }

		public static bool Button(Rect position, string text) { return Button(position, text, null); }

		public static bool Button(Rect position, Texture image, GUIStyle style) { return Button(position, image.name, style); }

		/// <summary>True in the frame the left button is released inside it, if no button drawn before took that click.</summary>
		public static bool Button(Rect position, string text, GUIStyle style)
		{
			FrameLoop.Draw("Button", position, text);
			return FrameLoop.TakeClick(position);
		}

		public static void DrawTexture(Rect position, Texture image) { FrameLoop.Draw("Texture", position, image.name); }

		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect)
		{
			DrawTexture(position, image);
		}
	}

	public enum EventType { Repaint }

	/// <summary>The GUI event that OnGUI answers; the frame loop sends OnGUI once a frame, as the repaint.</summary>
	public sealed class Event
	{
		public EventType type;

		public static readonly Event current = new Event { type = EventType.Repaint };
	}

	public static class Graphics
	{
		public static void DrawTexture(Rect screenRect, Texture texture) { GUI.DrawTexture(screenRect, texture); }
	}
}
