// Stand-in for the Unity engine (UnityEngine.dll): objects, game objects, components, scripts and
// transforms. Objects live in the scene that Engine keeps; see Engine.cs for the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }

	public class Object
	{
		internal bool destroyed;
		string objectName = "";
		public virtual string name { get => objectName; set => objectName = value; }

		// A destroyed object compares equal to null and counts as false, as in Unity.
		public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = !a, bNull = !b;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => ReferenceEquals(this, o);
		public override int GetHashCode() => base.GetHashCode();
		public override string ToString() => name + " (" + GetType().Name + ")";

		public static Object Instantiate(Object original) => Engine.Clone(original, null);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) =>
			Engine.Clone(original, t => { t.position = position; t.rotation = rotation; });
		public static void Destroy(Object obj) => Engine.Destroy(obj, 0);
		public static void Destroy(Object obj, float t) => Engine.Destroy(obj, t);
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true, isPrefab;
		/// <summary>
		/// Any string is accepted as a tag, where Unity throws when the tag is not defined in the
		/// project.
		/// </summary>
		public string tag = "Untagged";
		public Transform transform { get; }
		public GameObject gameObject => this;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			Attach(transform);
			Engine.objects.Add(this);
		}

		public bool activeSelf => active;
		public bool activeInHierarchy => active && !destroyed && !isPrefab && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			if (active == value) return;
			active = value;
			Engine.RefreshTree(this);
		}

		internal void Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour m) Engine.behaviours.Add(m);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			Engine.Refresh(c);
			return c;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public T GetComponentInChildren<T>()
		{
			if (!activeInHierarchy) return default;
			T found = GetComponent<T>();
			if (found != null) return found;
			foreach (Transform child in transform)
			{
				found = child.gameObject.GetComponentInChildren<T>();
				if (found != null) return found;
			}
			return default;
		}
		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parent)
				if (t.gameObject.activeInHierarchy && t.gameObject.GetComponent<T>() is T found) return found;
			return default;
		}

		public Renderer renderer => GetComponent<Renderer>();
		public Animation animation => GetComponent<Animation>();
		public Collider2D collider2D => GetComponent<Collider2D>();

		public void SendMessage(string methodName) => SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
		public void SendMessage(string methodName, object value) => SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
		public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (!Engine.Send(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		/// <summary>
		/// Find compares the whole name, so a path with slashes matches only an object named that
		/// way, unlike Unity, which follows such a path through the hierarchy.
		/// </summary>
		public static GameObject Find(string name) => Engine.Live().FirstOrDefault(g => g.name == name);
		/// <summary>
		/// A tag no object carries gives an empty array here, or null from FindGameObjectWithTag,
		/// where Unity throws for a tag not defined in its tag list.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Live().Where(g => g.tag == tag).ToArray();
		public static GameObject FindGameObjectWithTag(string tag) => Engine.Live().FirstOrDefault(g => g.tag == tag);
	}

	public class Component : Object
	{
		internal bool awoken, live;
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public override string name { get => gameObject.name; set => gameObject.name = value; }

		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
		public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
		public Renderer renderer => gameObject.renderer;
		public Animation animation => gameObject.animation;
		public Collider2D collider2D => gameObject.collider2D;
		public void SendMessage(string methodName) => gameObject.SendMessage(methodName);
		public void SendMessage(string methodName, object value) => gameObject.SendMessage(methodName, value);
		public void SendMessage(string methodName, SendMessageOptions options) => gameObject.SendMessage(methodName, options);
		public void SendMessage(string methodName, object value, SendMessageOptions options) => gameObject.SendMessage(methodName, value, options);

		// The engine's own components hook here where a script would use OnEnable / OnDisable.
		internal virtual void Enabled() { }
		internal virtual void Disabled() { }
	}

	public class Behaviour : Component
	{
		internal bool isEnabled = true;
		public bool enabled
		{
			get => isEnabled;
			set { if (isEnabled == value) return; isEnabled = value; Engine.Refresh(this); }
		}
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal float resumeTime;
		internal int resumeFrame;
		internal bool done;
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var c = new Coroutine { owner = this, routine = routine };
			Engine.Step(c);
			if (!c.done) Engine.coroutines.Add(c);
			return c;
		}
	}

	public class Transform : Component, IEnumerable
	{
		Transform parentTransform;
		readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		// Setting the parent keeps the world position, rotation and scale, as in Unity.
		public Transform parent
		{
			get => parentTransform;
			set
			{
				Vector3 pos = position, scale = lossyScale;
				Quaternion rot = rotation;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = pos;
				rotation = rot;
				Vector3 p = value == null ? Vector3.one : value.lossyScale;
				localScale = new Vector3(scale.x / p.x, scale.y / p.y, scale.z / p.z);
				Engine.RefreshTree(gameObject);
			}
		}

		internal void Detach() { parentTransform?.children.Remove(this); parentTransform = null; }

		public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

		public Vector3 position
		{
			get => parent == null ? localPosition : parent.TransformPoint(localPosition);
			set => localPosition = parent == null ? value : parent.InverseTransformPoint(value);
		}
		public Quaternion rotation
		{
			get => parent == null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
		}
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 lossyScale => parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale);
		public Vector3 forward => rotation * Vector3.forward;
		public Vector3 right { get => rotation * Vector3.right; set => rotation = Quaternion.FromToRotation(Vector3.right, value); }

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 local = localPosition + localRotation * Vector3.Scale(localScale, p);
			return parent == null ? local : parent.TransformPoint(local);
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			if (parent != null) p = parent.InverseTransformPoint(p);
			p = Quaternion.Inverse(localRotation) * (p - localPosition);
			return new Vector3(p.x / localScale.x, p.y / localScale.y, p.z / localScale.z);
		}

		public void Translate(Vector3 t) => position += rotation * t;
		public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z));
		public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers);
		public void LookAt(Transform target) => rotation = Quaternion.LookRotation(target.position - position);
	}
}
