// The typed commands of the example: each runs the engine stand-in's frames as the player's input would and answers
// with what the game logged since the last command, or with what the screen shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public static class Commands {
	static bool registered;

	// Registers the scenes once, forgets the saved progress and opens "menu" for its first frame.
	public static List<string> Begin() {
		if (!registered) Scenes.Register();
		registered = true;
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1;
		Host.OpenLevel("menu");
		Frames(1);
		return Host.TakeLog();
	}

	// The lines to print for one command; null for quit.
	public static List<string> Run(string line) {
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		float F(int i) => float.Parse(w[i], CultureInfo.InvariantCulture);
		switch (w.Length == 0 ? "" : w[0]) {
			case "": break;
			case "load": Application.LoadLevel(w[1]); Frames(2); break;
			case "click": Mouse(F(1), F(2), true); Mouse(F(1), F(2), false); break;
			case "drag":
				for (int i = 0; i <= 25; i++) Mouse(F(1) + (F(3) - F(1)) * i / 25, F(2) + (F(4) - F(2)) * i / 25, true);
				Mouse(F(3), F(4), false);
				break;
			case "pinch": Pinch(F(1)); break;
			case "key": Host.PressKey(Enum.Parse<KeyCode>(w[1], true)); Frames(1); break;
			case "wait": Frames((int)Math.Round(F(1) / 0.02f)); break;
			case "look": var log = Host.TakeLog(); log.AddRange(Look()); return log;
			case "quit": return null;
			default: Debug.Log("unknown command: " + line); break;
		}
		return Host.TakeLog();
	}

	public static void Frames(int count) {
		for (int i = 0; i < count; i++) Host.Frame();
	}

	static void Mouse(float x, float y, bool held) {
		Host.SetMouse(new Vector2(x, y), held);
		Frames(1);
	}

	// Two touches about the screen's centre move D pixels further apart over 0.5 s.
	static void Pinch(float d) {
		Vector2 c = new Vector2(Screen.width / 2, Screen.height / 2);
		for (int i = 0; i <= 26; i++) {
			float half = 50 + d * Math.Min(i, 25) / 25 / 2;
			var phase = i == 0 ? TouchPhase.Began : i == 26 ? TouchPhase.Ended : TouchPhase.Moved;
			Host.SetTouches(new Touch { position = new Vector2(c.x - half, c.y), phase = phase }, new Touch { position = new Vector2(c.x + half, c.y), phase = phase });
			Frames(1);
		}
		Host.SetTouches();
	}

	// Each object on screen with its position and its text or texture, then the GUI that the last frame drew; all in
	// pixels from the bottom left.
	public static List<string> Look() {
		var lines = new List<string>();
		Camera cam = Camera.main;
		if (cam) lines.Add("camera " + cam.transform.position + " size " + cam.orthographicSize.ToString("0.##"));
		foreach (var go in Host.Objects()) {
			var gt = go.GetComponent<GUITexture>();
			if (gt && gt.enabled) {
				Rect r = gt.pixelInset;
				Vector3 p = go.transform.position;
				lines.Add(go.name + " " + new Rect(p.x * Screen.width + r.x, p.y * Screen.height + r.y, r.width, r.height) + " " + Name(gt.texture));
				continue;
			}
			var renderer = go.GetComponent<Renderer>();
			var text = go.GetComponent<TextMesh>();
			bool drawn = renderer && renderer.enabled;
			if (!cam || !(drawn || go.GetComponent<Collider>() || text)) continue;
			Vector3 s = cam.WorldToScreenPoint(go.transform.position);
			if (s.x < 0 || s.x > Screen.width || s.y < 0 || s.y > Screen.height) continue;
			string line = go.name + " (" + s.x.ToString("0") + ", " + s.y.ToString("0") + ")";
			if (text) line += " \"" + text.text + "\"";
			if (drawn) {
				Material m = renderer.sharedMaterial;
				line += " " + Name(m.mainTexture);
				if (m.color.r != 1 || m.color.g != 1 || m.color.b != 1) line += " " + m.color;
				if (m.mainTextureOffset != Vector3.zero) line += " offset " + m.mainTextureOffset;
				if (m.mainTextureScale != new Vector3(1, 1, 0)) line += " scale " + m.mainTextureScale;
			}
			lines.Add(line);
		}
		foreach (var (kind, r, content) in GUI.drawn)
			lines.Add("GUI " + kind + " " + new Rect(r.x, Screen.height - r.y - r.height, r.width, r.height) + " " + content);
		return lines;
	}

	static string Name(Texture t) => t ? t.name : "(none)";
}
