using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using TMPro;
using UnityEngine;

/// <summary>
/// The typed commands of the start, one a line; the program and the tests drive the game through
/// them. Each call returns what it printed. Frames run only inside commands, so a run is repeatable.
/// </summary>
public static class Commands
{
	public const string Help =
		"commands: wait <seconds> | click <object name> | drag <col> <row> <up|down|left|right> | " +
		"swipe <up|down> | tap [<col> <row>] | key <KeyCode> | pause | resume | show | quit";

	/// <summary>The "App" object of the current world.</summary>
	public static GameObject Root { get; private set; }
	/// <summary>True after `quit` or Application.Quit().</summary>
	public static bool Finished => _quit || Engine.quitRequested;

	static bool _quit;
	static string _scene;
	static StringBuilder _out;

	/// <summary>A fresh world: resets the engine, seeds Random and builds the scene.</summary>
	public static string Start(int seed)
	{
		_out = new StringBuilder();
		_quit = false;
		Engine.Reset();
		UnityEngine.Random.InitState(seed);
		Root = SceneBuilder.Build();
		_scene = SceneName();
		return Flush();
	}

	public static AppController App => Root.GetComponent<AppController>();
	public static ScenesController Scenes => App.GetSceneController();

	public static string Run(string line)
	{
		_out = new StringBuilder();
		string[] a = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (a.Length == 0 || a[0].StartsWith("#")) return "";
		float seconds; int col = 0, row = 0; Vector2? dir = a.Length > 1 ? Direction(a[a.Length - 1]) : null;
		switch (a[0] + "/" + a.Length)
		{
			case "wait/2" when float.TryParse(a[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds): Wait(seconds); break;
			case "click/2": Click(a[1]); break;
			case "drag/4" when int.TryParse(a[1], out col) && int.TryParse(a[2], out row) && dir != null: Drag(col, row, dir.Value); break;
			case "swipe/2" when dir != null && dir.Value.x == 0f: Swipe(dir.Value); break;
			case "tap/1": Tap(); break;
			case "tap/3" when int.TryParse(a[1], out col) && int.TryParse(a[2], out row): TapJewel(col, row); break;
			case "key/2": Key(a[1]); break;
			case "pause/1": Pause(true); break;
			case "resume/1": Pause(false); break;
			case "show/1": Show(); break;
			case "quit/1": _quit = true; break;
			default: Print("unknown command: " + line.Trim() + "\n" + Help); break;
		}
		return Flush();
	}

	// ---------------------------------------------------------------- frames and input

	/// <summary>One frame; prints `scene: <name>` when the actual scene changes.</summary>
	public static void Step()
	{
		Engine.Step();
		string scene = SceneName();
		if (scene != _scene) Print("scene: " + (_scene = scene));
	}

	static void Frames(int n)
	{
		for (int i = 0; i < n && !Finished; i++) Step();
	}

	/// <summary>Steps until that much game time has passed (at least one frame).</summary>
	static void Wait(float seconds)
	{
		float end = Time.time + seconds;
		do Step(); while (Time.time < end - 0.0001f && !Finished);
	}

	static void Click(string name)
	{
		tk2dUIItem item = UnityEngine.Object.FindObjectsOfType<tk2dUIItem>()
			.FirstOrDefault(i => i.gameObject.name == name && i.gameObject.activeInHierarchy);
		if (item == null) { Print("no button: " + name); return; }
		item.SimulateClick();
		Frames(3);
	}

	/// <summary>Mouse drag of ~60 px from the jewel at (col, row), row 0 at the bottom.</summary>
	static void Drag(int col, int row, Vector2 dir)
	{
		Jewel jewel = Jewels().FirstOrDefault(j => j._iX == col && j._iY == row);
		if (jewel == null) { Print("no jewel at " + col + " " + row); return; }
		Vector3 from = Camera.main.WorldToScreenPoint(jewel.transform.position);
		from.z = 0f;
		MouseStroke(from, dir, 60f, 4);
		Frames(3);
	}

	/// <summary>A fast 300 px mouse drag from the middle of the screen, for Lean Touch.</summary>
	static void Swipe(Vector2 dir)
	{
		MouseStroke(new Vector3(Screen.width / 2f, Screen.height / 2f, 0f), dir, 300f, 3);
		Frames(3);
	}

	static void Tap()
	{
		MouseStroke(new Vector3(Screen.width / 2f, Screen.height / 2f, 0f), new Vector2(0f, 0f), 0f, 0);
		Frames(3);
	}

	/// <summary>A click on the jewel at (col, row): pressed for two frames without moving, then released.</summary>
	static void TapJewel(int col, int row)
	{
		Jewel jewel = Jewels().FirstOrDefault(j => j._iX == col && j._iY == row);
		if (jewel == null) { Print("no jewel at " + col + " " + row); return; }
		Vector3 at = Camera.main.WorldToScreenPoint(jewel.transform.position);
		at.z = 0f;
		MouseStroke(at, new Vector2(0f, 0f), 0f, 1);
		Frames(3);
	}

	/// <summary>Press at `from` for a frame, move `distance` px along `dir` over `steps` frames, release.</summary>
	static void MouseStroke(Vector3 from, Vector2 dir, float distance, int steps)
	{
		Vector3 at = from;
		Input.SetMouse(at, true);
		Step();
		for (int i = 1; i <= steps; i++)
		{
			float d = distance * i / steps;
			at = new Vector3(from.x + dir.x * d, from.y + dir.y * d, 0f);
			Input.SetMouse(at, true);
			Step();
		}
		Input.SetMouse(at, false);
		Step();
	}

	static void Key(string name)
	{
		if (!Enum.TryParse(name, true, out KeyCode key)) { Print("unknown key: " + name); return; }
		Input.PressKey(key);
		Step();
	}

	static void Pause(bool paused)
	{
		Engine.ApplicationPause(paused);
		Step();
	}

	/// <summary>Screen directions: y grows upward on screen, as in Unity.</summary>
	static Vector2? Direction(string d)
	{
		switch (d)
		{
			case "up": return new Vector2(0f, 1f);
			case "down": return new Vector2(0f, -1f);
			case "left": return new Vector2(-1f, 0f);
			case "right": return new Vector2(1f, 0f);
		}
		return null;
	}

	// ---------------------------------------------------------------- show

	static void Show()
	{
		Print("scene: " + SceneName());
		foreach (TextMeshPro t in UnityEngine.Object.FindObjectsOfType<TextMeshPro>())
			if (t.gameObject.activeInHierarchy && !string.IsNullOrEmpty(t.text))
				Print(t.gameObject.name + ": " + t.text.Replace("\n", "\\n"));
		Print("buttons:" + string.Concat(UnityEngine.Object.FindObjectsOfType<tk2dUIItem>().Where(i => i.gameObject.activeInHierarchy).Select(ButtonState)));
		foreach (string row in Board()) Print(row);
	}

	/// <summary>A button's name, the sprite it shows if any (e.g. the active page dot) and "locked" on a closed level.</summary>
	static string ButtonState(tk2dUIItem item)
	{
		tk2dSprite sprite = UnityEngine.Object.FindObjectsOfType<tk2dSprite>().FirstOrDefault(s => !string.IsNullOrEmpty(s.spriteName) && (s.transform == item.transform || s.transform.parent == item.transform));
		ButtonLevel level = UnityEngine.Object.FindObjectsOfType<ButtonLevel>().FirstOrDefault(l => l.gameObject == item.gameObject);
		return " " + item.gameObject.name + (sprite != null ? "[" + sprite.spriteName + "]" : "") + (level != null && !level.IsUnlocked() ? "(locked)" : "");
	}

	/// <summary>The board as rows of sprite names, top row first; empty when no level is on.</summary>
	public static List<string> Board()
	{
		List<string> rows = new List<string>();
		SceneGame game = Scenes._scrSceneGame;
		LevelConfig level = game != null && game.gameObject.activeInHierarchy && game._scrGame != null ? game._scrGame.getLevelProp() : null;
		if (level == null || level._iTOTAL_COLS <= 0) return rows;
		string[,] cells = new string[level._iTOTAL_COLS, level._iTOTAL_ROWS];
		foreach (Jewel j in Jewels())
			if (j._iX >= 0 && j._iX < level._iTOTAL_COLS && j._iY >= 0 && j._iY < level._iTOTAL_ROWS)
				cells[j._iX, j._iY] = j._components._goSprJewel.GetComponent<tk2dSprite>().spriteName;
		int width = cells.Cast<string>().Max(s => (s ?? ".").Length);
		rows.Add("board: " + level._iTOTAL_COLS + "x" + level._iTOTAL_ROWS);
		for (int y = level._iTOTAL_ROWS - 1; y >= 0; y--)
		{
			StringBuilder sb = new StringBuilder();
			for (int x = 0; x < level._iTOTAL_COLS; x++)
				sb.Append((cells[x, y] ?? ".").PadRight(width + 1));
			rows.Add(sb.ToString().TrimEnd());
		}
		return rows;
	}

	/// <summary>The jewels on the board (active and enabled).</summary>
	public static IEnumerable<Jewel> Jewels() =>
		UnityEngine.Object.FindObjectsOfType<Jewel>().Where(j => j.gameObject.activeInHierarchy && j.isEnable());

	public static string SceneName() => Root == null ? "" : Scenes == null ? "_eSceneEmpty" : Scenes._eActualScene.ToString();

	static void Print(string s) => _out.Append(s).Append('\n');

	static string Flush()
	{
		string s = _out.ToString();
		_out.Clear();
		return s;
	}
}
