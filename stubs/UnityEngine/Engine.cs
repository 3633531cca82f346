// Stand-in for the Unity engine (UnityEngine.dll): the scene, the frame loop and the messages that
// Unity sends to scripts. Engine itself is the stand-in's host side (Unity has no such class): the
// host builds a scene, marks its prefabs, feeds input and runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly Dictionary<Object, float> doomed = new Dictionary<Object, float>(ReferenceEqualityComparer.Instance);
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static bool loading = true;
		static int cloning;
		static GameObject mouseOver;

		/// <summary>Destroys the scene and starts a new one: objects made from now on wake up at the
		/// first frame, the way a loaded scene does.</summary>
		public static void NewScene()
		{
			loading = false;
			foreach (var go in objects.Where(g => g.transform.parent == null).ToList()) Remove(go);
			objects.Clear(); behaviours.Clear(); coroutines.Clear(); doomed.Clear();
			Physics.Clear();
			Input.touches = new Touch[0];
			Input.keys.Clear();
			Time.time = Time.deltaTime = Time.realtimeSinceStartup = 0;
			Time.timeScale = 1;
			Time.frameCount = 0;
			Application.targetFrameRate = -1;
			mouseOver = null;
			Debug.logs.Clear(); Debug.errors.Clear();
			loading = true;
		}

		/// <summary>Takes the object and its children out of the scene: a prefab, kept for Instantiate.</summary>
		public static GameObject MakePrefab(GameObject go)
		{
			go.isPrefab = true;
			return go;
		}

		/// <summary>The first object of that name: an active one if any, else an inactive one.</summary>
		public static GameObject Lookup(string name) => GameObject.Find(name)
			?? objects.FirstOrDefault(g => g.name == name && !InPrefab(g.transform));

		static bool InPrefab(Transform t) => t.gameObject.isPrefab || t.parent != null && InPrefab(t.parent);

		/// <summary>Runs frames for the given seconds of real time.</summary>
		public static void Run(float seconds)
		{
			for (float t = 0; t < seconds - 1e-4f; t += FrameTime) Frame();
		}

		static float FrameTime => 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 60);

		/// <summary>One frame: Start, physics, mouse messages, Update, coroutines, LateUpdate, OnGUI,
		/// then the objects destroyed during the frame go.</summary>
		public static void Frame()
		{
			if (loading)
			{
				loading = false;
				foreach (var go in objects.ToList()) RefreshTree(go, false);
			}
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.realtimeSinceStartup += FrameTime;
			Time.frameCount++;

			foreach (var b in behaviours.ToList())
				if (b.live && !b.started) { b.started = true; Call(b, "Start", null); }
			Physics.Step();
			MouseMessages();
			Broadcast("Update");
			foreach (var c in coroutines.ToList())
			{
				if (!c.owner || !c.owner.gameObject.activeInHierarchy) c.done = true;
				else if (Time.frameCount >= c.resumeFrame && Time.time >= c.resumeTime - 1e-5f) Step(c);
			}
			coroutines.RemoveAll(c => c.done);
			Broadcast("LateUpdate");
			GUI.drawn.Clear();
			Broadcast("OnGUI");
			foreach (var pair in doomed.Where(p => p.Value <= Time.time + 1e-5f).ToList())
			{
				doomed.Remove(pair.Key);
				if (pair.Key) Remove(pair.Key);
			}
			Input.keys.Clear();
			Input.touches = new Touch[0];
		}

		static void Broadcast(string message)
		{
			foreach (var b in behaviours.ToList())
				if (b.live && b.started) Call(b, message, null);
		}

		// OnMouseOver each frame for the object under the first touch, OnMouseExit when it leaves.
		static void MouseMessages()
		{
			GameObject hit = null;
			if (Input.touchCount > 0 && Camera.main && Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out RaycastHit h))
				hit = h.transform.gameObject;
			if (mouseOver && mouseOver != hit) Send(mouseOver, "OnMouseExit", null);
			mouseOver = hit;
			if (hit) Send(hit, "OnMouseOver", null);
		}

		internal static IEnumerable<GameObject> Live() => objects.Where(g => g.activeInHierarchy);

		internal static void Step(Coroutine c)
		{
			try
			{
				if (!c.routine.MoveNext()) { c.done = true; return; }
			}
			catch (Exception e) { c.done = true; Debug.LogError(e.ToString()); return; }
			c.resumeFrame = Time.frameCount + 1;
			c.resumeTime = c.routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
		}

		static MethodInfo Method(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out var found)) return found;
			for (Type t = type; found == null && t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
			return methods[(type, name)] = found;
		}

		// Calls the message on one script if it has it; an exception is logged and the frame goes on.
		internal static bool Call(MonoBehaviour b, string name, object value)
		{
			MethodInfo m = Method(b.GetType(), name);
			if (m == null) return false;
			try
			{
				object result = m.Invoke(b, m.GetParameters().Length == 1 ? new[] { value } : null);
				if (result is IEnumerator routine) b.StartCoroutine(routine);
			}
			catch (TargetInvocationException e) { Debug.LogError(e.InnerException.ToString()); }
			return true;
		}

		internal static bool Send(GameObject go, string name, object value)
		{
			bool received = false;
			foreach (var b in go.components.OfType<MonoBehaviour>().ToList())
				received |= Call(b, name, value);
			return received;
		}

		// Brings a component's state in line with its object: Awake the first time the object is
		// active, OnEnable / OnDisable as it comes and goes.
		internal static void Refresh(Component c)
		{
			if (loading || cloning > 0) return;
			bool active = c.gameObject.activeInHierarchy && !c.destroyed;
			bool want = active && (!(c is Behaviour b) || b.isEnabled);
			if (active && !c.awoken)
			{
				c.awoken = true;
				if (c is MonoBehaviour m) Call(m, "Awake", null);
			}
			if (want && !c.live)
			{
				c.live = true;
				c.Enabled();
				if (c is MonoBehaviour m) Call(m, "OnEnable", null);
			}
			else if (!want && c.live)
			{
				c.live = false;
				if (c is MonoBehaviour m) Call(m, "OnDisable", null);
				c.Disabled();
			}
		}

		internal static void RefreshTree(GameObject go, bool recurse = true)
		{
			foreach (var c in go.components.ToList()) Refresh(c);
			if (recurse)
				foreach (Transform child in go.transform) RefreshTree(child.gameObject);
		}

		internal static void Destroy(Object obj, float delay)
		{
			float when = Time.time + delay;
			if (!doomed.TryGetValue(obj, out float earlier) || when < earlier) doomed[obj] = when;
		}

		static void Remove(Object obj)
		{
			if (obj is GameObject go)
			{
				go.destroyed = true;
				foreach (Transform child in go.transform) Remove(child.gameObject);
				foreach (var c in go.components.ToList()) Remove(c);
				go.transform.Detach();
				objects.Remove(go);
			}
			else if (obj is Component c)
			{
				c.destroyed = true;
				Refresh(c);
				if (c is MonoBehaviour m)
				{
					if (m.awoken) Call(m, "OnDestroy", null);
					behaviours.Remove(m);
					coroutines.RemoveAll(r => r.owner == m);
				}
				c.gameObject.components.Remove(c);
			}
		}

		/// <summary>Instantiate: copies the object with its children and components into the scene.
		/// References inside the copy point into the copy; other references are kept.</summary>
		internal static Object Clone(Object original, Action<Transform> place)
		{
			GameObject source = original is Component oc ? oc.gameObject : (GameObject)original;
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			cloning++;
			GameObject root;
			try
			{
				root = Copy(source, null, map);
				foreach (var pair in map)
					if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
			}
			finally { cloning--; }
			root.name = source.name + "(Clone)";
			root.transform.localPosition = source.transform.position;
			root.transform.localRotation = source.transform.rotation;
			root.transform.localScale = source.transform.lossyScale;
			place?.Invoke(root.transform);
			RefreshTree(root);
			return map[original];
		}

		static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(source.name) { tag = source.tag, active = source.active };
			map[source] = go;
			map[source.transform] = go.transform;
			if (parent != null) go.transform.parent = parent;
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			go.transform.localScale = source.transform.localScale;
			foreach (var c in source.components)
				if (!(c is Transform))
				{
					var copy = (Component)Activator.CreateInstance(c.GetType(), true);
					go.Attach(copy);
					map[c] = copy;
				}
			foreach (Transform child in source.transform) Copy(child.gameObject, go.transform, map);
			return go;
		}

		// Scripts copy their public fields, the engine's own components all of theirs, as Unity's
		// serialization does.
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			if (from is Behaviour b) ((Behaviour)to).isEnabled = b.isEnabled;
			bool script = from is MonoBehaviour;
			for (Type t = from.GetType(); t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!script || f.IsPublic)
						f.SetValue(to, Remap(f.GetValue(from), map));
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			switch (value)
			{
				case Object o: return map.TryGetValue(o, out var m) ? m : o;
				case Material mat: return new Material(mat);
				case Array a:
					var arr = (Array)a.Clone();
					for (int i = 0; i < arr.Length; i++) arr.SetValue(Remap(arr.GetValue(i), map), i);
					return arr;
				case IList list when value.GetType().IsGenericType:
					var copy = (IList)Activator.CreateInstance(value.GetType());
					foreach (var item in list) copy.Add(Remap(item, map));
					return copy;
				default: return value;
			}
		}
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
		public static int frameCount { get; internal set; }
		public static float timeScale { get; set; } = 1;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		internal static readonly HashSet<string> keys = new HashSet<string>();
		static Vector3 lastMouse;

		/// <summary>Host side: the touches of the next frame.</summary>
		public static Touch[] touches { get; set; } = new Touch[0];
		public static int touchCount => touches.Length;
		public static Touch GetTouch(int index) => touches[index];
		public static Vector3 mousePosition => touches.Length > 0 ? lastMouse = touches[0].position : lastMouse;
		public static bool GetKeyDown(string key) => keys.Contains(key);
		/// <summary>Host side: the key is down during the next frame.</summary>
		public static void PressKey(string key) => keys.Add(key);
	}

	public static class Screen
	{
		public static int width { get; set; } = 1280;
		public static int height { get; set; } = 720;
	}

	public static class Application
	{
		public static int targetFrameRate { get; set; } = -1;
		/// <summary>Set by the host: the folder that holds the save.</summary>
		public static string persistentDataPath { get; set; } = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "unity-save");
		public static void OpenURL(string url) => Debug.Log("OpenURL: " + url);
	}

	public static class QualitySettings
	{
		public static int vSyncCount { get; set; }
	}

	public static class Handheld
	{
		public static void Vibrate() => Debug.Log("Handheld.Vibrate");
	}

	public static class Debug
	{
		/// <summary>Kept for tests: every message, and the errors alone.</summary>
		public static readonly List<string> logs = new List<string>(), errors = new List<string>();
		/// <summary>Whether messages are also printed to the console.</summary>
		public static bool echo = true;

		public static void Log(object message)
		{
			logs.Add("" + message);
			if (echo) Console.WriteLine("" + message);
		}

		public static void LogError(object message)
		{
			logs.Add("" + message);
			errors.Add("" + message);
			if (echo) Console.WriteLine("Error: " + message);
		}
	}
}
