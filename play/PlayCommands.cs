using System;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;

/// <summary>
/// The engine's part: starts the first scene "Openning" (play/Scenes) and runs the typed commands
/// frames N, click PATH, tap X Y, type PATH TEXT, show [PATH], quit (a path part NAME#N: the N-th of that name).
/// </summary>
public class PlayCommands
{
	readonly TextWriter output;

	public PlayCommands(TextWriter output)
	{
		this.output = output;
		EngineHost.Start("Openning");
	}

	/// <summary>Runs one command line; false after quit.</summary>
	public bool Run(string line)
	{
		string[] words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return true;
		string rest = line.Trim().Substring(words[0].Length).Trim();
		switch (words[0])
		{
			case "frames":
				for (int i = int.Parse(words[1]); i > 0; i--)
				{
					EngineHost.Frame();
					Thread.Sleep(10); // the server's answers come in about real time (requests time out after 8 s of frames)
				}
				break;
			case "click": UICamera.Click(Find(rest)); break;
			case "tap": EngineHost.Tap(float.Parse(words[1]), float.Parse(words[2])); break;
			case "type": Find(words[1]).GetComponent<UIInput>().value = words.Length > 2 ? words[2] : ""; break;
			case "show":
				foreach (GameObject go in rest == "" ? EngineHost.Roots : new[] { Find(rest) }) Show(go.transform, "");
				break;
			case "quit": Application.Quit(); return false;
			default: throw new ArgumentException("unknown command: " + line);
		}
		return true;
	}

	/// <summary>The object at a GameObject.Find path, or at the path under its first (active) part when it is inactive;
	/// a part NAME#N (not the first) is the N-th active child of that name, counted from 1.</summary>
	public static GameObject Find(string path)
	{
		int hash = path.IndexOf('#');
		if (hash > 0)
		{
			int parentEnd = path.LastIndexOf('/', hash), end = path.IndexOf('/', hash);
			Transform parent = Find(path.Substring(0, parentEnd)).transform;
			string name = path.Substring(parentEnd + 1, hash - parentEnd - 1);
			GameObject nth = Enumerable.Range(0, parent.childCount).Select(parent.GetChild).Where(c => c.name == name && c.gameObject.activeSelf)
				.ElementAtOrDefault(int.Parse(path.Substring(hash + 1, (end < 0 ? path.Length : end) - hash - 1)) - 1)?.gameObject;
			if (end > 0) nth = nth?.transform.Find(path.Substring(end + 1))?.gameObject;
			return nth ?? throw new ArgumentException("no object " + path);
		}
		GameObject go = GameObject.Find(path);
		int slash = path.IndexOf('/');
		if (go == null && slash > 0) go = GameObject.Find(path.Substring(0, slash))?.transform.Find(path.Substring(slash + 1))?.gameObject;
		return go ?? throw new ArgumentException("no object " + path);
	}

	void Show(Transform t, string indent)
	{
		if (!t.gameObject.activeSelf) return;
		string label = t.GetComponent<UILabel>()?.text, sprite = t.GetComponent<UISprite>()?.spriteName;
		output.WriteLine(indent + t.name + (label != null ? " \"" + label + "\"" : "") + (string.IsNullOrEmpty(sprite) ? "" : " [" + sprite + "]"));
		for (int i = 0; i < t.childCount; i++) Show(t.GetChild(i), indent + "  ");
	}
}
