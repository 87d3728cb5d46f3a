// The start: plays Unity's part for the game's scripts. It registers the scenes, loads "Boot", runs the player loop and
// reads typed commands (tap, drag, type, wait, show, quit) from standard input. No game logic lives here.
using System;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		string prefs = "play.prefs";
		bool fresh = false;
		for (int i = 0; i < args.Length; i++) {
			if (args[i] == "--prefs" && i + 1 < args.Length) prefs = args[++i];
			else if (args[i] == "--fresh") fresh = true;
			else if (args[i] != "--offline") { Console.Error.WriteLine("usage: Game.exe [--prefs FILE] [--fresh] [--offline]"); return 2; }
		}
		Start(prefs, fresh);
		string line;
		while ((line = Console.ReadLine()) != null) {
			if (!Command(line)) break;
		}
		PlayerLoop.Quit();
		return 0;
	}

	/// <summary>Sets the folders and PlayerPrefs file, registers the scenes and loads "Boot".</summary>
	public static void Start(string prefs, bool fresh)
	{
		string dataDir = Path.GetFullPath(prefs + ".data");
		if (fresh) {
			if (File.Exists(prefs)) File.Delete(prefs);
			if (Directory.Exists(dataDir)) Directory.Delete(dataDir, true);
		}
		Directory.CreateDirectory(dataDir);
		Application.persistentDataPath = dataDir;
		Application.temporaryCachePath = dataDir;
		Application.streamingAssetsPath = DataPath;
		PlayerPrefs.SetFilePath(Path.GetFullPath(prefs));
		BootScene.Register();
		GameScene.Register();
		Application.LoadLevel("Boot");
		PlayerLoop.Run(2f);
	}

	/// <summary>The folder of the data files the jobs read.</summary>
	public static string DataPath {
		get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data"); }
	}

	/// <summary>Runs one typed command; false on quit.</summary>
	public static bool Command(string line)
	{
		line = line.Trim();
		int space = line.IndexOf(' ');
		string verb = space < 0 ? line : line.Substring(0, space);
		string arg = space < 0 ? "" : line.Substring(space + 1).Trim();
		switch (verb) {
		case "": break;
		case "tap":
			GameObject target = Find(arg);
			if (target == null) { Console.WriteLine("no active object " + arg); break; }
			Input.Tap(target);
			PlayerLoop.Run(1f);
			break;
		case "drag":
			string[] drag = arg.Split(' ');
			float x, y;
			if (drag.Length != 3 || !float.TryParse(drag[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out x) || !float.TryParse(drag[2], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out y)) { Console.WriteLine("drag PATH X Y"); break; }
			GameObject dragged = Find(drag[0]);
			if (dragged == null) { Console.WriteLine("no active object " + drag[0]); break; }
			// The drag takes 1.5 s.
			Input.Drag(dragged, new Vector3(x, y, 0));
			PlayerLoop.Run(2.5f);
			break;
		case "type":
			Keyboard.Type(arg);
			PlayerLoop.Run(1f);
			break;
		case "wait":
			float seconds;
			if (!float.TryParse(arg, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out seconds)) { Console.WriteLine("wait SECONDS"); break; }
			PlayerLoop.Run(seconds);
			break;
		case "show":
			Console.Write(Show(arg));
			break;
		case "quit":
			return false;
		default:
			Console.WriteLine("commands: tap PATH, drag PATH X Y, type TEXT, wait SECONDS, show [PATH], quit");
			break;
		}
		return true;
	}

	/// <summary>The active object named PATH: a name, or Parent/Child where names repeat.</summary>
	public static GameObject Find(string path)
	{
		string[] names = path.Split('/');
		foreach (Transform t in UnityEngine.Object.FindObjectsOfType(typeof(Transform)).Cast<Transform>().OrderBy(t => Depth(t))) {
			if (!t.gameObject.activeInHierarchy) continue;
			Transform at = t;
			int i = names.Length - 1;
			while (i >= 0 && at != null && at.name == names[i]) { at = at.parent; i--; }
			if (i < 0) return t.gameObject;
		}
		return null;
	}

	static int Depth(Transform t)
	{
		int depth = 0;
		for (; t.parent != null; t = t.parent) depth++;
		return depth;
	}

	/// <summary>The active scene tree (or one part of it) as text: names, texts and sprite names.</summary>
	public static string Show(string path)
	{
		StringBuilder sb = new StringBuilder();
		if (path != "") {
			GameObject go = Find(path);
			if (go == null) return "no active object " + path + "\n";
			Show(go.transform, 0, sb);
			return sb.ToString();
		}
		foreach (Transform t in UnityEngine.Object.FindObjectsOfType(typeof(Transform)).Cast<Transform>()) {
			if (t.parent == null && t.gameObject.activeInHierarchy) Show(t, 0, sb);
		}
		return sb.ToString();
	}

	static void Show(Transform t, int depth, StringBuilder sb)
	{
		sb.Append(' ', depth * 2).Append(t.name);
		TextMesh text = t.GetComponent<TextMesh>();
		if (text != null && !string.IsNullOrEmpty(text.text)) sb.Append(" \"").Append(text.text.Replace("\r", "").Replace("\n", "\\n")).Append('"');
		exSpriteBase sprite = t.GetComponent<exSpriteBase>();
		if (sprite != null && !string.IsNullOrEmpty(sprite.spriteName)) sb.Append(" [").Append(sprite.spriteName).Append(']');
		sb.Append('\n');
		foreach (Transform child in t) {
			if (child.gameObject.activeSelf) Show(child, depth + 1, sb);
		}
	}
}
