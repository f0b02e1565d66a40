using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in and the game keep their state in statics: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game as the host does, with a PlayerPrefs folder of its own, and plays it by touching what
// the last frame drew.
public abstract class GameTest {
	protected List<string> m_log = new List<string>();
	string m_folder = Path.Combine(Path.GetTempPath(), "xoxtest-" + Guid.NewGuid());

	// Boots with this saved progress (key=value lines).
	protected void Boot(params string[] _prefs) {
		Directory.CreateDirectory(m_folder);
		File.WriteAllLines(Path.Combine(m_folder, "PlayerPrefs.txt"), _prefs);
		Restart();
	}

	// Starts the program again on the saved progress.
	protected void Restart() {
		PlayerPrefs.SetFolder(m_folder);
		PlayerLoop.output = m_log.Add;
		jsScnLoading.s_loadScene = string.Empty;
		GD.bContinueMode = false;
		PlayerLoop.Boot("scnLoading");
		PlayerLoop.Run(2);
	}

	protected static string Level { get { return Application.loadedLevelName; } }
	protected static bool Drawn(string _name) { return GUI.drawn.Any(d => d.name == _name); }
	protected static Rect Find(string _name, int _nth = 0) { return GUI.drawn.Where(d => d.name == _name).ElementAt(_nth).rect; }
	// The value that the game saved to the PlayerPrefs file.
	protected string Saved(string _key) {
		return File.ReadAllLines(Path.Combine(m_folder, "PlayerPrefs.txt")).First(l => l.StartsWith(_key + "=")).Substring(_key.Length + 1);
	}

	// Touches the middle of the _nth draw of that texture, releases, and runs one more frame.
	protected static void Tap(string _name, int _nth = 0) {
		Rect rc = Find(_name, _nth);
		Tap(rc.x + rc.width/2, rc.y + rc.height/2);
	}
	protected static void Tap(float _x, float _y) {
		Input.Touch(_x, _y);
		PlayerLoop.Frame();
		Input.Release();
		PlayerLoop.Frame();
		PlayerLoop.Frame();
	}
	protected static void Drag(float _x, float _y, float _dx, float _dy) {
		Input.Touch(_x, _y);
		PlayerLoop.Frame();
		Input.Touch(_x + _dx, _y + _dy);
		PlayerLoop.Frame();
		Input.Release();
		PlayerLoop.Frame();
	}
}
