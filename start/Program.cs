// The start program: plays the engine's part. It builds each scene in code, runs fixed frames and feeds scripted input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;

/// <summary>
/// Runs the scenes from text commands: each line is split, echoed with a leading "&gt; " and run.
/// </summary>
public static class Program
{
	/// <summary>
	/// The object that took the last OnMouseDown. Up sends it the release and clears it, so the
	/// release goes to the pressed object even if the pointer has moved.
	/// </summary>
	static GameObject pressed;

	public static int Main(string[] args)
	{
		// Defaults to a "data" folder under the working directory.
		string data = Path.Combine(Directory.GetCurrentDirectory(), "data"), script = null;
		for (int i = 0; i < args.Length; i++)
		{
			// "--data <folder>" sets the folder; any other argument is the script path, and a
			// later one replaces an earlier one.
			if (args[i] == "--data" && i + 1 < args.Length) data = args[++i];
			else script = args[i];
		}
		Boot(data);
		// Without a script path, commands come from standard input until it ends.
		var input = script == null ? Console.In : new StreamReader(script);
		string line;
		while ((line = input.ReadLine()) != null) Execute(line);
		Engine.Quit();
		return 0;
	}

	/// <summary>Starts the player on a data folder and loads the boot scene.</summary>
	public static void Boot(string data)
	{
		// Invariant culture keeps the F2 output in Show using a '.' decimal separator whatever the
		// machine's settings.
		Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
		// CreateDirectory does nothing if the folder already exists.
		Directory.CreateDirectory(data);
		Application.persistentDataPath = Path.GetFullPath(data);
		Scenes.Register();
		Engine.LoadScene("Boot");
		Console.WriteLine("[launch] LaunchCount " + PlayerPrefs.GetInt("LaunchCount"));
	}

	/// <summary>One line of the script.</summary>
	public static void Execute(string line)
	{
		line = line.Trim();
		// Blank lines and '#' comments are skipped without being echoed.
		if (line == "" || line.StartsWith("#")) return;
		Console.WriteLine("> " + line);
		// A failing command prints its message after "! ", and the script goes on with the next
		// line.
		try { Run(Split(line)); }
		catch (Exception ex) { Console.WriteLine("! " + ex.Message); }
	}

	/// <summary>
	/// Spaces split words except inside double quotes, and the quote characters themselves are
	/// dropped. For example, tap "Pause Button" gives ["tap", "Pause Button"], and repeated spaces
	/// give no empty words.
	/// </summary>
	static string[] Split(string line)
	{
		var parts = new List<string>();
		var cur = "";
		bool quoted = false;
		foreach (var c in line)
		{
			if (c == '"') quoted = !quoted;
			else if (c == ' ' && !quoted) { if (cur != "") parts.Add(cur); cur = ""; }
			else cur += c;
		}
		if (cur != "") parts.Add(cur);
		return parts.ToArray();
	}

	/// <summary>
	/// Numbers are parsed with invariant culture, so "0.5" works on any machine.
	/// </summary>
	static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	public static void Wait(float seconds)
	{
		// The wait is rounded to whole frames: with a frame time of 0.02, "wait 0.1" runs 5
		// frames. A wait under half a frame, or a negative one, runs none.
		for (int n = Mathf.RoundToInt(seconds / Engine.FrameTime); n > 0; n--) Engine.Frame();
	}

	static void Run(string[] c)
	{
		// A line made only of quotes splits to nothing, so c[0] throws and Execute reports the
		// error.
		switch (c[0])
		{
			case "wait": Wait(F(c[1])); break;
			// Screen coordinates are used only when both x and y follow the name; otherwise the
			// object's own screen point is pressed.
			case "tap": Tap(Find(c[1]), c.Length > 3 ? new Vector3(F(c[2]), F(c[3])) : (Vector3?)null); break;
			case "down": Down(Find(c[1]), c.Length > 3 ? new Vector3(F(c[2]), F(c[3])) : (Vector3?)null); break;
			case "up": Up(Find(c[1]), c.Length > 3 ? new Vector3(F(c[2]), F(c[3])) : (Vector3?)null); break;
			// The form is swipe name x1 y1 x2 y2 [seconds]: it presses at the first point, waits
			// (0.1 s by default), then releases at the second point.
			case "swipe":
				var target = Find(c[1]);
				Down(target, new Vector3(F(c[2]), F(c[3])));
				Wait(c.Length > 6 ? F(c[6]) : 0.1f);
				Up(target, new Vector3(F(c[4]), F(c[5])));
				break;
			// The key is pressed and one frame runs so that scripts can read it.
			case "key": Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), c[1])); Engine.Frame(); break;
			// Only x of the acceleration changes; y and z keep their values.
			case "tilt": Input.acceleration = new Vector3(F(c[1]), Input.acceleration.y, Input.acceleration.z); break;
			case "alert":
				if (!Prime31.EtceteraAndroid.Answer(c[1])) Console.WriteLine("! no open alert with button " + c[1]);
				break;
			// Running one frame after loading lets the new scene start.
			case "load": Application.LoadLevel(c[1]); Engine.Frame(); break;
			case "show": Show(); break;
			default: Console.WriteLine("! unknown command " + c[0]); break;
		}
	}

	/// <summary>An active object by name, or by a path "A/B" whose last parts name it and its parents.</summary>
	public static GameObject Find(string name)
	{
		// The path is matched from its last part upward through the parents, so it need not begin
		// at a root. The first live object that fits wins.
		var parts = name.Split('/');
		foreach (var go in Engine.Live())
		{
			var t = go.transform;
			bool ok = true;
			for (int i = parts.Length - 1; i >= 0 && ok; i--, t = t == null ? null : t.parent)
				ok = t != null && t.name == parts[i];
			if (ok) return go;
		}
		throw new Exception("no active object named " + name);
	}

	static IEnumerable<Camera> Cameras()
	{
		// Enabled cameras, highest depth first. In event scenes the popup camera (2) comes first,
		// then the GUI camera (1).
		return Engine.Live().Select(g => g.GetComponent<Camera>()).Where(cam => cam != null && cam.enabled).OrderByDescending(cam => cam.depth).ToList();
	}

	static bool OnScreen(Vector3 p) { return p.x >= 0 && p.x <= Screen.width && p.y >= 0 && p.y <= Screen.height; }

	/// <summary>Drawn at an on-screen point: not scaled to 0 and its renderer, if any, on.</summary>
	static bool Shown(GameObject go, Vector3 p)
	{
		var scale = go.transform.lossyScale;
		// An object scaled to zero on x or y, or with a disabled renderer, counts as hidden.
		return OnScreen(p) && scale.x != 0 && scale.y != 0 && (go.renderer == null || go.renderer.enabled);
	}

	/// <summary>Where an object shows on screen, through the topmost camera that has it in view.</summary>
	public static Vector3 ScreenPoint(GameObject go)
	{
		Vector3? first = null;
		foreach (var cam in Cameras())
		{
			var p = cam.WorldToScreenPoint(go.transform.position);
			// If no camera has the object on screen, the topmost camera's projection is used
			// anyway; a scene without cameras yields zero.
			first = first ?? p;
			if (OnScreen(p)) return new Vector3(p.x, p.y, 0);
		}
		return first.HasValue ? new Vector3(first.Value.x, first.Value.y, 0) : Vector3.zero;
	}

	/// <summary>The object a press at a screen point reaches: the nearest collider under it, topmost camera first.</summary>
	static GameObject Hit(Vector3 screen)
	{
		// An off-screen point reaches nothing.
		if (!OnScreen(screen)) return null;
		foreach (var cam in Cameras())
		{
			RaycastHit hit;
			// The first camera whose ray hits anything decides the result; once a camera above has
			// hit, lower cameras are never tried.
			if (Physics.Raycast(cam.ScreenPointToRay(screen), out hit)) return hit.collider.gameObject;
		}
		return null;
	}

	/// <summary>A press lands on what is in front at that point, as a finger would, or on nothing; the named object says where.</summary>
	static GameObject Aim(GameObject go, Vector3 at)
	{
		var hit = Hit(at);
		if (hit == null) Console.WriteLine("(nothing to press at " + (int)at.x + " " + (int)at.y + ")");
		// A press that lands on another object still goes to that object; the message only reports
		// it.
		if (hit == null || hit == go) return hit;
		Console.WriteLine("(the press at " + (int)at.x + " " + (int)at.y + " lands on " + hit.name + ")");
		return hit;
	}

	static void Down(GameObject go, Vector3? at)
	{
		Input.mousePosition = at ?? ScreenPoint(go);
		// pressed may differ from go, or be null, when something else is in front.
		pressed = Aim(go, Input.mousePosition);
		if (pressed != null) Engine.SendToObject(pressed, "OnMouseDown");
	}

	static void Up(GameObject go, Vector3? at)
	{
		Input.mousePosition = at ?? ScreenPoint(go);
		var was = pressed;
		pressed = null;
		// An up with no earlier press does nothing.
		if (was == null) return;
		Engine.SendToObject(was, "OnMouseUp");
		// OnMouseUpAsButton is sent only when the release point still hits the pressed object.
		if (Hit(Input.mousePosition) == was) Engine.SendToObject(was, "OnMouseUpAsButton");
	}

	static void Tap(GameObject go, Vector3? at)
	{
		var point = at ?? ScreenPoint(go);
		Down(go, point);
		var target = pressed;
		// If the press reached nothing, no release is sent.
		if (target == null) return;
		// One frame runs between the press and the release.
		Engine.Frame();
		Up(target, point);
		var button = target.GetComponent<UIButton>();
		// A UIButton whose Tap returns false is reported as not responding.
		if (button != null && !button.Tap()) Console.WriteLine("(" + target.name + " did not respond)");
	}

	static string At(GameObject go, Vector3 screen)
	{
		var w = go.transform.position;
		return " at " + (int)screen.x + " " + (int)screen.y + " (world " + w.x.ToString("F2") + " " + w.y.ToString("F2") + ")";
	}

	static void Show()
	{
		Console.WriteLine("scene: " + Application.loadedLevelName);
		foreach (var go in Engine.Live())
		{
			var text = go.GetComponent<TextMesh>();
			// Texts are listed first; sprites, buttons and other colliders follow in a second
			// pass.
			if (text != null && text.text != "" && Shown(go, ScreenPoint(go))) Console.WriteLine("  text   " + go.name + ": " + text.text.Replace("\n", " "));
		}
		foreach (var go in Engine.Live())
		{
			var b = go.GetComponent<UIButton>();
			var p = ScreenPoint(go);
			if (!Shown(go, p)) continue;
			var sprite = go.GetComponent<PackedSprite>();
			// Only sprites without a collider are listed as sprites, with their current clip and a
			// [green] mark when tinted pure green.
			if (sprite != null && go.GetComponent<Collider>() == null)
				Console.WriteLine("  sprite " + go.name + (sprite.CurAnimIndex >= 0 ? ": " + sprite.GetCurAnim().name : "") + (sprite.color.Equals(Color.green) ? " [green]" : "") + At(go, p));
			// Buttons show their control state, ", off" when disabled, and the state number of
			// toggles.
			if (b != null)
				Console.WriteLine("  button " + go.name + " [" + b.controlState + (b.controlIsEnabled ? "" : ", off") + (b is UIStateToggleBtn tb ? ", state " + tb.StateNum : "") + "] at " + (int)p.x + " " + (int)p.y);
			else if (go.GetComponent<Collider>() != null && go.GetComponent<Collider>().enabled)
				Console.WriteLine("  object " + go.name + At(go, p));
		}
		// Any open alert is listed with its buttons, which the command "alert <button>" answers.
		var alert = Prime31.EtceteraAndroid.OpenAlert;
		if (alert != null) Console.WriteLine("  alert  [" + string.Join("] [", alert) + "]");
	}
}
