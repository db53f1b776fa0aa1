using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Runs the game and takes a player's touches as typed lines, one command a line:
/// tap BUTTON, drag DX DY, hold SECONDS, lift, wait SECONDS, pause, resume, show, load SCENE.
/// </summary>
public static class Program
{
	const int DRAG_FRAMES = 5;

	static Vector3 finger = new Vector3(240f, 160f, 0f);

	public static void Main()
	{
		Scenes.Launch();
		string line;
		while ((line = Console.ReadLine()) != null)
			Do(line);
	}

	/// <summary>
	/// Runs one command line; blank lines and lines starting with # are skipped.
	/// </summary>
	public static void Do(string line)
	{
		string[] words = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words[0].StartsWith("#"))
			return;
		Console.WriteLine("> " + string.Join(" ", words));
		try
		{
			switch (words[0])
			{
				case "tap": tap(words[1]); break;
				case "drag": drag(number(words[1]), number(words[2])); break;
				case "hold": touch(true); Engine.Run(number(words[1])); break;
				case "lift": touch(false); Engine.Step(); break;
				case "wait": Engine.Run(number(words[1])); break;
				case "pause": Engine.ApplicationPause(true); break;
				case "resume": Engine.ApplicationPause(false); break;
				case "show": show(); break;
				case "load": Application.LoadLevel(words[1]); Engine.Step(); break;
				default: Console.WriteLine("unknown command: " + words[0]); break;
			}
		}
		catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException)
		{
			Console.WriteLine("usage: tap BUTTON | drag DX DY | hold SECONDS | lift | wait SECONDS | pause | resume | show | load SCENE");
		}
	}

	static float number(string word)
	{
		return float.Parse(word, CultureInfo.InvariantCulture);
	}

	static void touch(bool down)
	{
		Input.SetTouch(down, finger);
	}

	/// <summary>
	/// The finger goes down (if it is up) and moves by dx, dy pixels over a few frames; it stays down.
	/// </summary>
	static void drag(float dx, float dy)
	{
		if (!Input.GetMouseButton(0))
		{
			touch(true);
			Engine.Step();
		}
		for (int i = 0; i < DRAG_FRAMES; i++)
		{
			finger += new Vector3(dx, dy, 0f) / DRAG_FRAMES;
			touch(true);
			Engine.Step();
		}
	}

	static void tap(string name)
	{
		foreach (GameObject go in Engine.Objects)
		{
			if (go.name != name || !go.activeInHierarchy)
				continue;
			tk2dButton button = go.GetComponent<tk2dButton>();
			if (button != null && button.Tap())
			{
				Engine.Step();
				return;
			}
		}
		Console.WriteLine("nothing tapped: no active and enabled button " + name);
	}

	/// <summary>
	/// The texts on screen with their objects, then the buttons that a tap would reach.
	/// </summary>
	static void show()
	{
		string buttons = "";
		foreach (GameObject go in Engine.Objects)
		{
			if (!go.activeInHierarchy)
				continue;
			TextMesh mesh = go.GetComponent<TextMesh>();
			tk2dTextMesh mesh2d = go.GetComponent<tk2dTextMesh>();
			if (mesh != null)
				Console.WriteLine("  " + path(go) + ": " + mesh.text);
			if (mesh2d != null)
				Console.WriteLine("  " + path(go) + ": " + mesh2d.text);
			if (go.GetComponent<tk2dButton>() != null && go.collider.enabled)
				buttons += " " + go.name;
		}
		Console.WriteLine("  buttons:" + buttons);
	}

	static string path(GameObject go)
	{
		Transform parent = go.transform.parent;
		return parent == null ? go.name : parent.name + "/" + go.name;
	}
}
