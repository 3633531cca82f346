// Stand-in for the Unity engine (UnityEngine.dll): colliders, Rigidbody2D motion, overlap-based 2D
// trigger and 3D collision messages, and raycasts against box colliders. Boxes are taken axis
// aligned, at the object's world position and scale.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger;
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;

		internal Vector3 Center => transform.position;
		internal Vector3 Half
		{
			get { Vector3 s = Vector3.Scale(size, transform.lossyScale) / 2; return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)); }
		}
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
	}

	/// <summary>
	/// Unlike Unity's Rigidbody2D, this stub has no gravity, mass or drag: Step only moves the
	/// position by velocity times deltaTime.
	/// </summary>
	public class Rigidbody2D : Component
	{
		/// <summary>Moves the object every frame.</summary>
		public Vector2 velocity;
	}

	public struct ContactPoint
	{
		public Vector3 normal;
	}

	public class Collision
	{
		public ContactPoint[] contacts;
	}

	public struct RaycastHit
	{
		public Transform transform => collider ? collider.transform : null;
		public Collider collider { get; internal set; }
		public Vector3 point { get; internal set; }
	}

	public static class Physics
	{
		static List<(Collider2D, Collider2D)> triggers = new List<(Collider2D, Collider2D)>();
		static HashSet<(Collider, Collider)> collisions = new HashSet<(Collider, Collider)>();

		internal static void Clear() { triggers.Clear(); collisions.Clear(); }

		static IEnumerable<T> Live<T>() where T : Component =>
			Engine.Live().SelectMany(g => g.components.OfType<T>()).ToList();

		/// <summary>The nearest box collider the ray passes through.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hit) => Raycast(ray, out hit, float.PositiveInfinity);
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
		{
			hit = default;
			float best = maxDistance;
			foreach (var box in Live<BoxCollider>().Where(b => b.enabled))
			{
				Vector3 c = box.Center, h = box.Half;
				// Starting near at zero makes a ray whose origin lies inside a box hit it at the
				// origin, where Unity does not detect colliders that contain the origin.
				float near = 0, far = best;
				bool miss = false;
				for (int axis = 0; axis < 3 && !miss; axis++)
				{
					float o = Axis(ray.origin, axis), d = Axis(ray.direction, axis), lo = Axis(c, axis) - Axis(h, axis), hi = Axis(c, axis) + Axis(h, axis);
					if (Math.Abs(d) < 1e-8f) { miss = o < lo || o > hi; continue; }
					float t1 = (lo - o) / d, t2 = (hi - o) / d;
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
					miss = near > far;
				}
				if (miss || near >= best) continue;
				best = near;
				hit = new RaycastHit { collider = box, point = ray.origin + ray.direction * near };
			}
			return hit.collider;
		}

		static float Axis(Vector3 v, int axis) => axis == 0 ? v.x : axis == 1 ? v.y : v.z;

		internal static void Step()
		{
			foreach (var body in Live<Rigidbody2D>())
				body.transform.position += (Vector3)(body.velocity * Time.deltaTime);

			// Pairs are kept in scene order, so that the messages come in the same order every run.
			var now2D = new List<(Collider2D, Collider2D)>();
			var shapes = Live<Collider2D>().Where(c => c.enabled).ToList();
			// Pairs form without any Rigidbody2D, where Unity sends trigger messages only when one
			// of the two has one.
			for (int i = 0; i < shapes.Count; i++)
				for (int j = i + 1; j < shapes.Count; j++)
					if ((shapes[i].isTrigger || shapes[j].isTrigger) && shapes[i].gameObject != shapes[j].gameObject && Overlap(shapes[i], shapes[j]))
						now2D.Add((shapes[i], shapes[j]));
			var before = new HashSet<(Collider2D, Collider2D)>(triggers);
			var after = new HashSet<(Collider2D, Collider2D)>(now2D);
			foreach (var pair in now2D)
				Pair(pair.Item1, pair.Item2, before.Contains(pair) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
			// Only colliders still in play are told that they parted.
			foreach (var pair in triggers.Where(p => !after.Contains(p) && shapes.Contains(p.Item1) && shapes.Contains(p.Item2)))
				Pair(pair.Item1, pair.Item2, "OnTriggerExit2D");
			triggers = now2D;

			// Only OnCollisionEnter is sent, to any two boxes with no Rigidbody needed, and the
			// boxes are not pushed apart; Unity also sends Stay and Exit and resolves contacts.
			var now3D = new HashSet<(Collider, Collider)>();
			var boxes = Live<BoxCollider>().Where(b => b.enabled && !b.isTrigger).ToList();
			for (int i = 0; i < boxes.Count; i++)
				for (int j = i + 1; j < boxes.Count; j++)
				{
					Vector3 d = boxes[i].Center - boxes[j].Center, h = boxes[i].Half + boxes[j].Half;
					Vector3 depth = new Vector3(h.x - Math.Abs(d.x), h.y - Math.Abs(d.y), h.z - Math.Abs(d.z));
					if (depth.x <= 0 || depth.y <= 0 || depth.z <= 0 || boxes[i].gameObject == boxes[j].gameObject) continue;
					now3D.Add((boxes[i], boxes[j]));
					if (collisions.Contains((boxes[i], boxes[j]))) continue;
					// The normal runs along the axis of least overlap, pointing at the object told.
					Vector3 n = depth.x <= depth.y && depth.x <= depth.z ? new Vector3(Math.Sign(d.x), 0, 0)
						: depth.y <= depth.z ? new Vector3(0, Math.Sign(d.y), 0) : new Vector3(0, 0, Math.Sign(d.z));
					Collide(boxes[i], n);
					Collide(boxes[j], -n);
				}
			collisions = now3D;
		}

		static void Collide(Collider self, Vector3 normal) => Engine.Send(self.gameObject, "OnCollisionEnter",
			new Collision { contacts = new[] { new ContactPoint { normal = normal } } });

		static void Pair(Collider2D a, Collider2D b, string message)
		{
			Engine.Send(a.gameObject, message, b);
			Engine.Send(b.gameObject, message, a);
		}

		static bool Overlap(Collider2D a, Collider2D b)
		{
			if (a is BoxCollider2D && b is CircleCollider2D) (a, b) = (b, a);
			Vector2 pa = a.transform.position, pb = b.transform.position;
			if (a is CircleCollider2D ca)
			{
				float ra = Radius(ca);
				if (b is CircleCollider2D cb) return (pa - pb).magnitude < ra + Radius(cb);
				Vector2 h = Half((BoxCollider2D)b);
				var closest = new Vector2(Math.Clamp(pa.x, pb.x - h.x, pb.x + h.x), Math.Clamp(pa.y, pb.y - h.y, pb.y + h.y));
				return (pa - closest).magnitude < ra;
			}
			Vector2 ha = Half((BoxCollider2D)a), hb = Half((BoxCollider2D)b);
			return Math.Abs(pa.x - pb.x) < ha.x + hb.x && Math.Abs(pa.y - pb.y) < ha.y + hb.y;
		}

		static float Radius(CircleCollider2D c) => c.radius * Math.Max(Math.Abs(c.transform.lossyScale.x), Math.Abs(c.transform.lossyScale.y));
		static Vector2 Half(BoxCollider2D b) => new Vector2(Math.Abs(b.size.x * b.transform.lossyScale.x) / 2, Math.Abs(b.size.y * b.transform.lossyScale.y) / 2);
	}
}
