// Host program standing in for the Unity player: boots the game at scnLoading and feeds it commands from standard input.
using System;
using System.Globalization;
using UnityEngine;

PlayerPrefs.SetFolder(Environment.CurrentDirectory);
PlayerLoop.output = Console.WriteLine;
PlayerLoop.Boot("scnLoading");
for (string line; (line = Console.ReadLine()) != null;) {
	string[] a = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
	if (a.Length == 0) continue;
	if (line.Trim() == "quit") break;
	float x = 0, y = 0;
	bool ok = (a.Length < 2 || Num(a[1], out x)) && (a.Length < 3 || Num(a[2], out y));
	switch (ok ? a[0] + " " + (a.Length - 1) : "") {
	case "wait 1": PlayerLoop.Run(x); break;
	case "touch 2": Input.Touch(x, y); PlayerLoop.Frame(); break;
	case "release 0": Input.Release(); PlayerLoop.Frame(); break;
	case "tilt 1": Input.Tilt(x); break;
	case "background 0": PlayerLoop.SendAll("OnApplicationPause", true); PlayerLoop.Frame(); break;
	case "draw 0":
		foreach (GUI.Drawn d in GUI.drawn)
			Console.WriteLine(d.name + " " + Mathf.RoundToInt(d.rect.x) + " " + Mathf.RoundToInt(d.rect.y) + " " + Mathf.RoundToInt(d.rect.width) + " " + Mathf.RoundToInt(d.rect.height));
		break;
	default: Console.WriteLine("? " + line); break;
	}
}
PlayerPrefs.Save(); // as Unity writes its prefs when the player quits

static bool Num(string _s, out float _f) { return float.TryParse(_s, NumberStyles.Float, CultureInfo.InvariantCulture, out _f); }
