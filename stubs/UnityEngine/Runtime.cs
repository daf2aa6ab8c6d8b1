// Stand-in for the Unity engine: time, input set by the host, screen, immediate GUI (hit-tested and recorded), levels,
// Resources, PlayerPrefs and the log.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public static class Time {
		public static float timeScale = 1;
		/// <summary>
		/// A fixed 0.02 s per frame here, times timeScale; Unity measures each frame's real
		/// duration.
		/// </summary>
		public static float deltaTime => 0.02f * timeScale;
		public static float unscaledDeltaTime => 0.02f;
	}

	public enum KeyCode { None, Escape, Mouse0 }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch {
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input {
		internal static bool mouseHeld, mouseWasHeld;
		internal static Touch[] touches = new Touch[0];
		internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		public static Vector3 mousePosition;
		public static int touchCount => touches.Length;
		public static Touch GetTouch(int index) => touches[index];
		/// <summary>
		/// Only button 0 is tracked; the right and middle buttons always read false, unlike Unity.
		/// </summary>
		public static bool GetMouseButton(int button) => button == 0 && mouseHeld;
		internal static bool MouseWentDown => mouseHeld && !mouseWasHeld;
		public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key) || (key == KeyCode.Mouse0 && MouseWentDown);
	}

	public static class Screen {
		public static int width = 800, height = 480;
	}

	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

	public class GUIStyleState {
		public Color textColor = Color.white;
	}

	public class GUIStyle {
		public FontStyle fontStyle;
		public Font font;
		public int fontSize;
		public GUIStyleState normal = new GUIStyleState();
	}

	public static class GUI {
		// What the last frame drew: the kind, the rect (y from the top) and the texture's name or the text.
		public static readonly List<(string kind, Rect rect, string content)> drawn = new List<(string, Rect, string)>();

		static bool Draw(string kind, Rect r, string content) {
			drawn.Add((kind, r, content));
			return r.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y));
		}

		// True in the frame in which the mouse goes down inside the rect.
		public static bool Button(Rect r, Texture image, GUIStyle style) => Draw("Button", r, image ? image.name : "") && Input.MouseWentDown;
		/// <summary>
		/// Both Button overloads fire on the press here; Unity's GUI.Button reports a click on
		/// release inside the rect.
		/// </summary>
		public static bool Button(Rect r, string text, GUIStyle style) => Draw("Button", r, text) && Input.MouseWentDown;
		public static void Label(Rect r, string text, GUIStyle style) => Draw("Label", r, text);
		public static void Box(Rect r, Texture image, GUIStyle style) => Draw("Box", r, image ? image.name : "");
		public static void DrawTexture(Rect r, Texture image) => Draw("Texture", r, image ? image.name : "");
	}

	public static class Application {
		public static int loadedLevel;
		public static string loadedLevelName = "";

		public static void LoadLevel(string name) {
			if (Host.levels.ContainsKey(name)) Host.pendingLoad = name;
			else Debug.Log("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
		}

		public static void LoadLevel(int index) {
			foreach (var level in Host.levels)
				if (level.Value.index == index) { Host.pendingLoad = level.Key; return; }
			Debug.Log("Level " + index + " couldn't be loaded because it has not been added to the build settings.");
		}

		/// <summary>
		/// Only logs in this stub; the application keeps running, and OpenURL opens nothing.
		/// </summary>
		public static void Quit() => Debug.Log("Application.Quit");
		public static void OpenURL(string url) => Debug.Log("Application.OpenURL " + url);
	}

	public static class Resources {
		internal static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
		public static Object Load(string path) => loaded.GetValueOrDefault(path);
		public static Object Load(string path, Type systemTypeInstance) => Load(path) is Object o && systemTypeInstance.IsInstanceOfType(o) ? o : null;
	}

	// Kept for the run.
	public static class PlayerPrefs {
		internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		public static int GetInt(string key, int defaultValue = 0) => values.GetValueOrDefault(key) is int i ? i : defaultValue;
		public static void SetInt(string key, int value) => values[key] = value;
		public static string GetString(string key, string defaultValue = "") => values.GetValueOrDefault(key) is string s ? s : defaultValue;
		public static void SetString(string key, string value) => values[key] = value;
		public static void DeleteAll() => values.Clear();
	}

	public static class Debug {
		public static void Log(object message) => Host.log.Add(message?.ToString() ?? "Null");
		// Lines are drawn in the editor's scene view only, which this stand-in has not.
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}

	public class UnityException : Exception {
		public UnityException(string message) : base(message) { }
	}
}
