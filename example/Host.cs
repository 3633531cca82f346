// The host's part: Unity would load the scene, run the frames and turn touches into input. Here
// typed lines do: tap NAME, swipe NAME PIXELS, key K, wait SECONDS, show NAME.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Host
{
	public static void Main(string[] args)
	{
		Scene.Build(args.Length > 0 ? args[0] : "save");
		if (args.Length > 1) UnityEngine.Random.InitState(int.Parse(args[1]));
		Engine.Run(0.5f);
		Console.WriteLine("Ready: tap NAME, swipe NAME PIXELS, key K, wait SECONDS, show NAME");
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			string arg = string.Join(" ", words.Skip(1));
			switch (words[0])
			{
				case "tap": Tap(arg); break;
				case "swipe": Swipe(string.Join(" ", words.Skip(1).SkipLast(1)), Number(words[^1])); break;
				case "key": Key(arg); break;
				case "wait": Engine.Run(Number(arg)); break;
				case "show": Console.WriteLine(Show(arg)); break;
				default: Console.WriteLine("Unknown command: " + words[0]); break;
			}
		}
	}

	static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

	static Vector2? ScreenPoint(string name)
	{
		GameObject go = GameObject.Find(name);
		if (go == null) { Console.WriteLine("No active object named " + name); return null; }
		Vector3 at = Camera.main.WorldToScreenPoint(go.transform.position);
		if (at.x < 0 || at.y < 0 || at.x > Screen.width || at.y > Screen.height) { Console.WriteLine(name + " is not on the screen"); return null; }
		return at;
	}

	static void Touch(Vector2 at, TouchPhase phase)
	{
		Input.touches = new[] { new Touch { position = at, phase = phase } };
		Engine.Frame();
	}

	/// <summary>One touch at the object's screen point, lifted the next frame.</summary>
	public static void Tap(string name)
	{
		if (!(ScreenPoint(name) is Vector2 at)) return;
		Touch(at, TouchPhase.Began);
		Touch(at, TouchPhase.Ended);
		Engine.Frame();
	}

	/// <summary>A touch that starts on the object and moves sideways over five frames.</summary>
	public static void Swipe(string name, float pixels)
	{
		if (!(ScreenPoint(name) is Vector2 at)) return;
		Touch(at, TouchPhase.Began);
		for (int i = 1; i <= 5; i++) Touch(at + new Vector2(pixels * i / 5, 0), TouchPhase.Moved);
		Touch(at + new Vector2(pixels, 0), TouchPhase.Ended);
		Engine.Frame();
	}

	public static void Key(string key)
	{
		Input.PressKey(key);
		Engine.Frame();
	}

	/// <summary>What a player sees of the object: shown or not, where, its text, sprite and alpha.</summary>
	public static string Show(string name)
	{
		GameObject go = Engine.Lookup(name);
		if (go == null) return name + ": no such object";
		var renderer = go.GetComponent<Renderer>();
		var sprite = go.GetComponent<SpriteRenderer>();
		var text = go.GetComponent<TextMesh>();
		bool shown = go.activeInHierarchy && (renderer == null || renderer.enabled);
		string line = name + ": " + (shown ? "shown" : "hidden") + " at " + go.transform.position;
		if (text != null) line += " text \"" + text.text + "\"";
		if (sprite != null) line += " sprite " + (sprite.sprite ? sprite.sprite.name : "none") + " alpha " + sprite.color.a.ToString("0.00", CultureInfo.InvariantCulture);
		return line;
	}
}
