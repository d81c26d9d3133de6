// The host: plays Unity's part for the game's scripts. It registers the scenes and assets (Content.cs), loads the
// first scene ("Init", or the one named on the command line, as the editor plays the scene it has open), runs
// frames of 1/30 s, and turns typed lines into taps, presses, keys and drags.
using System;
using System.Globalization;
using UnityEngine;

public static class Host
{
	public static void Main (string[] args)
	{
		Boot (args.Length > 0 ? args [0] : "Init");
		string line;
		while ((line = Console.ReadLine ()) != null)
			Run (line);
	}

	public static void Boot (string scene)
	{
		Content.Register ();
		EngineHost.Start (scene);
		EngineHost.Frame ();
	}

	static void Frames (int count)
	{
		for (int i = 0; i < Math.Max (count, 1); i++)
			EngineHost.Frame ();
	}

	static string Path (GameObject go)
	{
		return go.transform.parent == null ? go.name : Path (go.transform.parent.gameObject) + "/" + go.name;
	}

	/// <summary>The first active object whose name, or the end of whose path, is name.</summary>
	public static GameObject Find (string name)
	{
		foreach (GameObject go in EngineHost.sceneObjects)
			if (go.activeInHierarchy && (go.name == name || Path (go).EndsWith ("/" + name)))
				return go;
		return null;
	}

	/// <summary>Runs one typed command; each runs a frame before it and at least one after.</summary>
	public static void Run (string line)
	{
		Console.WriteLine ("> " + line);
		string[] words = line.Trim ().Split (new[] { ' ' }, 2);
		string arg = words.Length > 1 ? words [1].Trim () : "";
		EngineHost.Frame ();
		try {
			switch (words [0]) {
			case "click":
			case "hold":
			case "release":
				Tap (words [0], arg);
				break;
			case "key":
				Input.pressed.Add ((KeyCode)Enum.Parse (typeof(KeyCode), arg, true));
				EngineHost.Frame ();
				Input.released.Add ((KeyCode)Enum.Parse (typeof(KeyCode), arg, true));
				break;
			case "drag":
				Drag (Array.ConvertAll (arg.Split (' '), s => float.Parse (s, CultureInfo.InvariantCulture)));
				break;
			case "wait":
				Frames ((int)Math.Round (float.Parse (arg, CultureInfo.InvariantCulture) / EngineHost.frameTime) - 2);
				break;
			case "show":
				break;
			default:
				Console.WriteLine ("unknown command: " + words [0]);
				break;
			}
		} catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException) {
			Console.WriteLine ("bad command: " + line);
		}
		EngineHost.Frame ();
		if (words [0] == "show")
			Show ();
	}

	/// <summary>As NGUI would: press, release, then click.</summary>
	static void Tap (string how, string name)
	{
		GameObject go = Find (name);
		UIEventListener button = go == null ? null : go.GetComponent<UIEventListener> ();
		if (button == null) {
			Console.WriteLine ("no button " + name);
			return;
		}
		try {
			if (how != "release" && button.onPress != null)
				button.onPress (go, true);
			if (how != "hold" && button.onPress != null)
				button.onPress (go, false);
			if (how == "click" && button.onClick != null)
				button.onClick (go);
		} catch (Exception e) {
			Debug.LogError (e);
		}
	}

	static void Drag (float[] d)
	{
		Vector2 position = new Vector2 (Screen.width / 2, Screen.height / 2);
		Input.touches.Add (new Touch { position = position, phase = TouchPhase.Began });
		for (int i = 0; i < (int)d [2]; i++) {
			EngineHost.Frame ();
			position = new Vector2 (position.x + d [0], position.y + d [1]);
			Input.touches.Add (new Touch { position = position, phase = TouchPhase.Moved });
		}
		EngineHost.Frame ();
		Input.touches.Add (new Touch { position = position, phase = TouchPhase.Ended });
	}

	static void Show ()
	{
		Console.WriteLine ("scene " + Application.loadedLevelName);
		foreach (GameObject go in EngineHost.sceneObjects)
			if (go.transform.parent == null)
				Show (go);
	}

	static void Show (GameObject go)
	{
		if (!go.activeInHierarchy)
			return;
		string at = Path (go) + " " + go.transform.localPosition;
		if (go.GetComponent<UILabel> () != null)
			Console.WriteLine ("label " + at + " \"" + go.GetComponent<UILabel> ().text.Replace ("\n", "\\n") + "\"");
		if (go.GetComponent<UISprite> () != null)
			Console.WriteLine ("sprite " + at + " " + go.GetComponent<UISprite> ().color);
		if (go.GetComponent<UISlider> () != null)
			Console.WriteLine ("slider " + at + " " + go.GetComponent<UISlider> ().value.ToString ("F2", CultureInfo.InvariantCulture));
		if (go.GetComponent<UIEventListener> () != null)
			Console.WriteLine ("button " + at);
		foreach (Transform child in go.transform)
			Show (child.gameObject);
	}
}
