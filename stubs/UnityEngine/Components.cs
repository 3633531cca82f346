// Stand-in for the Unity engine (UnityEngine.dll): the camera, renderers (they hold their values and
// draw nothing), timed parts (Animation, ParticleSystem, AudioSource play for their clip's length,
// art left blank), GUI, PlayerPrefs and Social.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public float nearClipPlane = 0.3f;

		/// <summary>The active camera tagged MainCamera.</summary>
		public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera")
			.Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c && c.enabled);

		float UnitsPerPixel => orthographicSize / (Screen.height / 2f);

		public Vector3 WorldToScreenPoint(Vector3 world)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (world - transform.position);
			return new Vector3(local.x / UnitsPerPixel + Screen.width / 2f, local.y / UnitsPerPixel + Screen.height / 2f, local.z);
		}

		/// <summary>
		/// Always maps as an orthographic camera and ignores perspective, unlike Unity, which uses
		/// the camera's projection.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 screen)
		{
			var local = new Vector3((screen.x - Screen.width / 2f) * UnitsPerPixel, (screen.y - Screen.height / 2f) * UnitsPerPixel, screen.z);
			return transform.position + transform.rotation * local;
		}

		public Ray ScreenPointToRay(Vector3 screen) =>
			new Ray(ScreenToWorldPoint(new Vector3(screen.x, screen.y, nearClipPlane)), transform.forward);
	}

	public class Material
	{
		public Color color = Color.white;
		public Material() { }
		public Material(Material source) { color = source.color; }
	}

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		Material instance;
		public Material material { get => instance ?? (instance = new Material()); set => instance = value; }
	}

	public class MeshRenderer : Renderer { }

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class LineRenderer : Renderer
	{
		public bool useWorldSpace = true;
		public Vector3[] positions = new Vector3[0];
		public void SetVertexCount(int count) => Array.Resize(ref positions, count);
		public void SetPosition(int index, Vector3 position) => positions[index] = position;
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
	}

	public class Sprite : Object { }

	public class Texture : Object { }

	public class Texture2D : Texture
	{
		/// <summary>
		/// Width and height are dropped, so the texture holds no pixels, unlike Unity's, which
		/// makes one of that size.
		/// </summary>
		public Texture2D(int width, int height) { }
	}

	public class AnimationClip : Object
	{
		public float length;
		/// <summary>Stand-in only: a blank clip of the given length.</summary>
		public AnimationClip(string name, float length) { this.name = name; this.length = length; }
	}

	public class Animation : Behaviour
	{
		public AnimationClip clip;
		public bool playAutomatically = true;
		public List<AnimationClip> clips = new List<AnimationClip>();
		float playingUntil = -1;

		public void AddClip(AnimationClip added, string newName) => clips.Add(new AnimationClip(newName, added.length));
		/// <summary>
		/// Ends after one clip length, so looping wrap modes never keep it playing as they do in
		/// Unity.
		/// </summary>
		public bool isPlaying => Time.time < playingUntil;
		public bool Play() => Start(clip);
		public bool Play(string animation) => Start(Clip(animation));
		/// <summary>
		/// Starts the clip at once with no blending, unlike Unity, which fades it in over time.
		/// </summary>
		public void CrossFade(string animation) => Start(Clip(animation));
		public void Stop() => playingUntil = -1;

		AnimationClip Clip(string animation)
		{
			var found = clips.FirstOrDefault(c => c.name == animation) ?? (clip && clip.name == animation ? clip : null);
			if (found == null) Debug.LogError("The animation state " + animation + " could not be played because it couldn't be found!");
			return found;
		}

		bool Start(AnimationClip c)
		{
			if (c == null) return false;
			playingUntil = Time.time + c.length;
			return true;
		}

		internal override void Enabled() { if (playAutomatically) Play(); }
		internal override void Disabled() => Stop();
	}

	/// <summary>Plays from the moment it comes into the scene for its duration.</summary>
	public class ParticleSystem : Component
	{
		public float duration = 1;
		float startTime = float.NegativeInfinity;
		public bool isPlaying => Time.time < startTime + duration;
		/// <summary>
		/// Starts only the first time it is enabled and never loops, unlike Unity, where a looping
		/// system keeps playing.
		/// </summary>
		internal override void Enabled() { if (float.IsNegativeInfinity(startTime)) startTime = Time.time; }
	}

	public class AudioClip : Object
	{
		public float length;
		/// <summary>Stand-in only: a blank clip of the given length in seconds.</summary>
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		public bool playOnAwake = true;
		bool playing;
		float startedAt;

		/// <summary>Playing until a clip that does not loop has run its length (real time).</summary>
		public bool isPlaying => playing && clip && (loop || Time.realtimeSinceStartup < startedAt + clip.length);

		public void Play()
		{
			if (!clip) return;
			playing = true;
			startedAt = Time.realtimeSinceStartup;
			Debug.Log("Audio " + gameObject.name + ": " + clip.name);
		}

		public void Pause() => playing = false;
		public void Stop() => playing = false;
		public void PlayOneShot(AudioClip oneShot) => Debug.Log("Audio " + gameObject.name + ": " + oneShot.name);
		internal override void Enabled() { if (playOnAwake) Play(); }
	}

	/// <summary>Immediate-mode GUI: keeps the matrix and group nesting, draws nothing.</summary>
	public static class GUI
	{
		public static Matrix4x4 matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, Vector3.one);
		static readonly Stack<Rect> groups = new Stack<Rect>();
		/// <summary>Kept for tests: each texture drawn in the last frame and the width its group lets show.</summary>
		public static readonly List<(Texture texture, float width)> drawn = new List<(Texture, float)>();

		public static void BeginGroup(Rect position) => groups.Push(position);
		public static void EndGroup() => groups.Pop();
		public static void DrawTexture(Rect position, Texture image) =>
			drawn.Add((image, groups.Aggregate(position.width, (w, g) => Math.Min(w, Math.Max(0, g.width)))));
	}

	/// <summary>Kept in a file in Application.persistentDataPath, written on each change.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;
		static string loadedFrom;

		static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

		static Dictionary<string, object> Values
		{
			get
			{
				if (values != null && loadedFrom == FilePath) return values;
				loadedFrom = FilePath;
				values = new Dictionary<string, object>();
				if (File.Exists(FilePath))
					foreach (var line in File.ReadAllLines(FilePath))
					{
						var parts = line.Split('\t', 3);
						values[parts[0]] = parts[1] == "f" ? float.Parse(parts[2], System.Globalization.CultureInfo.InvariantCulture)
							: parts[1] == "i" ? int.Parse(parts[2]) : (object)parts[2];
					}
				return values;
			}
		}

		/// <summary>
		/// Writes the file on every set, where Unity keeps changes in memory until Save is called
		/// or the game quits.
		/// </summary>
		static void Set(string key, object value) { Values[key] = value; Save(); }
		static T Get<T>(string key, T fallback) => Values.TryGetValue(key, out var v) && v is T t ? t : fallback;

		public static void SetFloat(string key, float value) => Set(key, value);
		public static void SetInt(string key, int value) => Set(key, value);
		public static void SetString(string key, string value) => Set(key, value);
		public static float GetFloat(string key, float defaultValue = 0) => Get(key, defaultValue);
		public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);
		public static string GetString(string key, string defaultValue = "") => Get(key, defaultValue);
		public static bool HasKey(string key) => Values.ContainsKey(key);
		public static void DeleteAll() { Values.Clear(); Save(); }

		public static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllLines(FilePath, Values.Select(p => p.Key + "\t" + (p.Value is float f
				? "f\t" + f.ToString("R", System.Globalization.CultureInfo.InvariantCulture)
				: p.Value is int i ? "i\t" + i : "s\t" + p.Value)));
		}
	}

	/// <summary>Hands on to the platform set as Social.Active.</summary>
	public static class Social
	{
		public static ISocialPlatform Active { get; set; }
		public static ILocalUser localUser => Active.localUser;
		public static void ReportScore(long score, string board, Action<bool> callback) => Active.ReportScore(score, board, callback);
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		void Authenticate(Action<bool> callback);
		bool authenticated { get; }
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportScore(long score, string board, Action<bool> callback);
	}
}
