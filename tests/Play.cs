// Shared helper: a fresh game per test, played through the host's taps and the frame loop.
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
	public static string Dir;
	/// <summary>Called after each frame run by Until.</summary>
	public static Action Watch;

	/// <summary>Statics back to a fresh program's, then a new scene on a save folder (new unless given).</summary>
	public static void Start(int seed = 1, string dir = null)
	{
		Debug.echo = false;
		var stubs = typeof(Prime31.GoogleIAB).Assembly.GetTypes().Where(t => t.Namespace == null || !t.Namespace.StartsWith("UnityEngine"));
		foreach (var t in typeof(LevelManager).Assembly.GetTypes().Concat(stubs))
		{
			if (t.Name.Contains('<') || t.ContainsGenericParameters) continue;
			var fields = t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(f => !f.IsLiteral).ToList();
			foreach (var f in fields)
				if (!f.IsInitOnly) f.SetValue(null, null);
				else if (f.GetValue(null) is IEnumerable c) c.GetType().GetMethod("Clear")?.Invoke(c, null);
			// TypeInitializer.Invoke does not run a .cctor again on .NET 10; a direct call does.
			if (t.TypeInitializer == null || fields.Any(f => f.IsInitOnly)) continue;
			var cctor = new DynamicMethod("cctor", null, Type.EmptyTypes, t.Module, true);
			var il = cctor.GetILGenerator();
			il.Emit(OpCodes.Call, t.TypeInitializer);
			il.Emit(OpCodes.Ret);
			cctor.CreateDelegate<Action>()();
		}
		Watch = null;
		Dir = dir ?? NewDir();
		Scene.Build(Dir);
		UnityEngine.Random.InitState(seed);
		Engine.Run(0.5f);
	}

	static string NewDir() => Path.Combine(Path.GetTempPath(), "gt-" + Guid.NewGuid().ToString("N"));

	/// <summary>A new save folder holding these PlayerPrefs lines ("Coins f 750").</summary>
	public static string Saved(params string[] prefs)
	{
		string d = NewDir();
		Directory.CreateDirectory(d);
		File.WriteAllLines(Path.Combine(d, "PlayerPrefs.txt"), prefs.Select(l => l.Replace(' ', '\t')));
		return d;
	}

	public static GameObject Find(string name) => Engine.Lookup(name);
	public static T Get<T>(string name) => Find(name).GetComponent<T>();
	public static LevelManager LM => Get<LevelManager>("LevelManager");
	public static GameManager GM => Get<GameManager>("LevelManager");
	public static PCMovement PC => Get<PCMovement>("PC");
	public static string State => GM.GameState;
	public static string Text(string name) => Get<TextMesh>(name).text;
	public static bool Shown(string name) => Host.Show(name).Contains(": shown");
	public static void Tap(string name) => Host.Tap(name);
	public static void Wait(float s) => Engine.Run(s);
	public static bool Logged(string s) => Debug.logs.Any(l => l.Contains(s));
	public static int Count(string s) => Debug.logs.Count(l => l.Contains(s));

	/// <summary>Runs frames until the condition holds or the seconds run out.</summary>
	public static bool Until(Func<bool> done, float seconds = 20)
	{
		for (int i = 0; i < seconds * 50 && !done(); i++) { Engine.Frame(); Watch?.Invoke(); }
		return done();
	}

	/// <summary>Main menu → loadout (tapping the given boxes) → Play → in game.</summary>
	public static void Round(params string[] boxes)
	{
		if (State == "MainMenu") { Tap("PlayMenuButton"); Wait(0.1f); }
		foreach (var b in boxes) Tap(b);
		Tap("Play");
		Assert.True(Until(() => State == "InGame" && Find("PC").activeInHierarchy, 2));
		Engine.Frame();
	}

	/// <summary>Flies onto the coin once it shows; true when the score went up.</summary>
	public static bool TakeCoin()
	{
		int score = LM.score;
		if (!Until(() => State != "InGame" || Find("Points(Clone)") is GameObject c && c.GetComponent<SpriteRenderer>().enabled, 5)) return false;
		if (State != "InGame") return false;
		Fly(Find("Points(Clone)").transform.position);
		return Until(() => LM.score > score && !PC.moving || State != "InGame", 3) && LM.score > score;
	}

	/// <summary>Taps the base nearest to the point.</summary>
	public static void Fly(Vector3 at) =>
		Tap(Enumerable.Range(1, 5).Select(i => Find("Base" + i)).OrderBy(b => Vector2.Distance(b.transform.position, at)).First().name);

	/// <summary>Takes coins until the score reaches n (or the round ends).</summary>
	public static void Score(int n)
	{
		while (LM.score < n && State == "InGame") TakeCoin();
	}

	/// <summary>Keeps taking coins until a death ball ends the round on the results screen.</summary>
	public static void Die(float seconds = 120)
	{
		float end = Time.time + seconds;
		while (State == "InGame" && Time.time < end)
			if (!TakeCoin() && State == "InGame") Engine.Frame();
		Assert.Equal("Results", State);
	}

	/// <summary>Waits until the results count-up has sent the round's coins to the wallet.</summary>
	public static void Counted() => Assert.True(Until(() => LevelManager.MoneyAdded, 10));

	public static GameObject[] Balls => GameObject.FindGameObjectsWithTag("DeathBall");
	public static void Cam(float x) => Assert.Equal(x, Camera.main.transform.position.x, 2);
	public static void Near(Vector3 a, Vector3 b) => Assert.True(Vector2.Distance(a, b) < 0.01f, a + " != " + b);

	/// <summary>Results → Home → main menu.</summary>
	public static void ToMenu()
	{
		Tap("HomeButton");
		Wait(0.3f);
		Tap("LoadOutBackButton");
	}

	/// <summary>Shop → the skin's popup → its buy button → back to the main menu.</summary>
	public static void Buy(string skin)
	{
		Tap("ShopMenuButton");
		Tap(skin + "SkinButton");
		Tap("PopUpText_COST");
		Tap("ShopBackButton");
	}

	public static void NoErrors() => Assert.Empty(Debug.errors);
}
