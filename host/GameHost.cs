// The host program that plays Unity's part: it registers the stand-in scenes in build order, starts
// scene 0, and turns typed commands into the player's taps, touches and keys.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public class GameHost
{
	/// <summary>
	/// Every printed line in order, whether or not a writer is set.
	/// </summary>
	public readonly List<string> Log = new List<string>();
	readonly TextWriter writer;
	/// <summary>
	/// The screen point each press began at, keyed by the typed button name, so release ends the
	/// touch where it began even if the button has since moved or hidden.
	/// </summary>
	readonly Dictionary<string, Vector2> fingers = new Dictionary<string, Vector2>();

	public GameHost(TextWriter writer)
	{
		this.writer = writer;
		// Engine state is reset before output and scenes are set up; Start runs scene 0 only after
		// all this.
		Engine.Reset();
		Engine.Output = Print;
		Scenes.Register();
	}

	public bool Quit => Engine.QuitRequested;

	void Print(string line)
	{
		Log.Add(line);
		writer?.WriteLine(line);
	}

	public void Start() => Engine.Begin();

	/// <summary>Runs one typed command; false when it could not be done.</summary>
	public bool Execute(string line)
	{
		// Runs of spaces count as one: "click  More  Games" gives rest = "More Games".
		var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return true;
		string rest = string.Join(" ", words.Skip(1));
		switch (words[0])
		{
			// A missing or malformed number throws instead of returning false.
			case "wait": Engine.Run(Number(words[1])); return true;
			// Coordinates are fractions of the screen: "tap 0.5 0.5" hits its middle.
			case "tap": Tap(new Vector2(Number(words[1]) * Screen.width, Number(words[2]) * Screen.height)); return true;
			case "click": return OnScreen(rest, out var point) && Tap(point);
			case "press":
				if (!OnScreen(rest, out var at)) return false;
				// A second press on the same name replaces the stored point.
				fingers[rest] = at;
				Engine.Touch(at, TouchPhase.Began);
				Engine.Frame();
				return true;
			case "release":
				if (!fingers.Remove(rest, out var from)) return Fail("no finger is on " + rest);
				Engine.Touch(from, TouchPhase.Ended);
				Engine.Frame();
				return true;
			case "back": Engine.Key(KeyCode.Escape); Engine.Frame(); return true;
			case "answer": return EtceteraAndroid.Answer(rest) || Fail("no open alert has the button " + rest);
			case "show": Show(); return true;
			default: return Fail("unknown command " + words[0]);
		}
	}

	/// <summary>
	/// Invariant culture, so "0.5" parses the same under any locale.
	/// </summary>
	static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

	bool Fail(string message)
	{
		Print("! " + message);
		return false;
	}

	/// <summary>
	/// Press and release each get their own frame.
	/// </summary>
	static bool Tap(Vector2 point)
	{
		Engine.Press(point);
		Engine.Frame();
		Engine.Release(point);
		Engine.Frame();
		return true;
	}

	/// <summary>Active objects on screen with that name, in creation order.</summary>
	static List<GameObject> Named(string name) => Engine.Live().Where(g => g.name == name && g.activeInHierarchy && Visible(g)).ToList();

	/// <summary>The screen point of the middle of button NAME (or its Nth namesake) as a camera shows it.</summary>
	bool OnScreen(string nameAndIndex, out Vector2 point)
	{
		point = default;
		string name = nameAndIndex;
		int index = 1;
		int space = nameAndIndex.LastIndexOf(' ');
		// A trailing number picks the Nth namesake: "Restart 2" means the second Restart; a name
		// whose own last word is a number is read the same way.
		if (space > 0 && int.TryParse(nameAndIndex.Substring(space + 1), out int n)) { name = nameAndIndex.Substring(0, space); index = n; }
		// Only objects with a collider count, as only they take taps.
		var found = Named(name).Where(g => g.GetComponent<Collider>()).ToList();
		if (found.Count < index) return Fail("no button " + nameAndIndex + " on screen");
		// The tap goes to the middle of the collider's bounds.
		var (min, max) = found[index - 1].GetComponent<Collider>().Bounds;
		point = ScreenPoint((min + max) / 2).Value;
		return true;
	}

	static bool Visible(GameObject go)
	{
		var s = go.transform.lossyScale;
		// Zero scale on x or y hides an object; objects without a Renderer are judged by position
		// alone.
		if (s.x == 0 || s.y == 0) return false;
		var r = go.GetComponent<Renderer>();
		if (r != null && !r.enabled) return false;
		return ScreenPoint(go.transform.position) != null;
	}

	/// <summary>Where the first camera (highest depth first) that shows the point shows it.</summary>
	static Vector2? ScreenPoint(Vector3 world)
	{
		foreach (var cam in Camera.All())
		{
			var p = cam.WorldToScreenPoint(world);
			// Points on the screen's edges count as shown.
			if (p.x >= 0 && p.x <= Screen.width && p.y >= 0 && p.y <= Screen.height) return p;
		}
		return null;
	}

	/// <summary>
	/// A collider is tappable when enabled and its bounds have both width and height.
	/// </summary>
	static bool Tappable(Collider c) => c.enabled && c.Bounds.min.x < c.Bounds.max.x && c.Bounds.min.y < c.Bounds.max.y;

	/// <summary>A name that tells namesakes apart: "Player Item(Clone) 3".</summary>
	static string Label(GameObject go)
	{
		var same = Named(go.name);
		// Numbers are added only when namesakes exist, counting from 1 in creation order.
		return same.Count > 1 ? go.name + " " + (same.IndexOf(go) + 1) : go.name;
	}

	void Show()
	{
		Print("scene: " + Application.loadedLevelName);
		var gui = GameObject.Find("GUI Camera");
		if (gui != null)
		{
			var at = gui.transform.position;
			// The current screen is the root object with children and no camera that lies nearest
			// the GUI camera by |dx| + |dy|: with the camera at (20, 0) in the menu, Player Select
			// Screen at (20, 0) wins with 0.
			var screen = Engine.Live().Where(g => g.transform.parent == null && g.activeInHierarchy && g.transform.childCount > 0 && g.GetComponentsInChildren<Camera>().Length == 0)
				.OrderBy(g => Math.Abs(g.transform.position.x - at.x) + Math.Abs(g.transform.position.y - at.y)).FirstOrDefault();
			if (screen != null) Print("screen: " + screen.name);
		}
		foreach (var go in Engine.Live().Where(g => g.activeInHierarchy && Visible(g)))
		{
			var text = go.GetComponent<TextMesh>();
			// Line breaks print as " / " to keep one line per item.
			if (text != null && text.text != "") Print("text " + Label(go) + ": " + text.text.Replace("\n", " / "));
			var slider = go.GetComponent<UISlider>();
			if (slider != null) Print("slider " + Label(go) + ": " + slider.Value.ToString("0.00", CultureInfo.InvariantCulture));
			var toggle = go.GetComponent<UIStateToggleBtn>();
			// State 0 prints as on.
			if (toggle != null) Print("toggle " + Label(go) + ": " + (toggle.StateNum == 0 ? "on" : "off"));
			var button = go.GetComponent<UIButton>();
			if (button != null && button.controlState == UIButton.CONTROL_STATE.DISABLED) Print("disabled " + Label(go));
			var sprite = go.GetComponent<PackedSprite>();
			// Sprites whose current clip name starts with a digit, the numbered placeholder clips,
			// are skipped.
			if (sprite != null && sprite.GetCurAnim() != null && !char.IsDigit(sprite.GetCurAnim().name[0])) Print("sprite " + Label(go) + ": " + sprite.GetCurAnim().name + (sprite.IsPaused() ? " (paused)" : ""));
			// A visible "Lock" child reports its parent as locked.
			if (go.name == "Lock") Print("locked " + Label(go.transform.parent.gameObject));
		}
		var buttons = Engine.Live().Where(g => g.activeInHierarchy && g.GetComponent<UIControl>() != null && Tappable(g.GetComponent<Collider>()) && Visible(g)).Select(Label);
		Print("buttons: " + string.Join(", ", buttons));
		if (EtceteraAndroid.openAlert != null) Print("alert: " + EtceteraAndroid.openAlert);
		var music = GameObject.FindGameObjectWithTag("Music");
		if (music != null) Print("music volume: " + music.GetComponent<AudioSource>().volume.ToString("0.00", CultureInfo.InvariantCulture));
	}
}
