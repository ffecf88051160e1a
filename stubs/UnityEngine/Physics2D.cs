// Stand-in for Unity's 2D physics: bodies move by velocity and gravity, colliders are axis-aligned
// boxes, overlaps raise the trigger and collision messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum RigidbodyConstraints2D { None = 0 }

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float angularVelocity;
		public float gravityScale = 1f;
		public RigidbodyConstraints2D constraints;
		public float mass = 1f;
		public bool isKinematic;

		public void AddForce(Vector2 force) { velocity += force / mass * Time.fixedDeltaTime; }
	}

	public class Collider : Component { }

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		public Vector2 offset;
		internal virtual Vector2 extent { get { return new Vector2(1, 1); } }
		public Rigidbody2D attachedRigidbody { get { return GetComponentInParent<Rigidbody2D>(); } }

		/// <summary>
		/// Uses scale and offset but ignores rotation. Unity's bounds enclose the rotated collider
		/// shape.
		/// </summary>
		public Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				Vector3 c = transform.TransformPoint(offset);
				return new Bounds(c, new Vector3(Math.Abs(extent.x * s.x), Math.Abs(extent.y * s.y), 0));
			}
		}

	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
		internal override Vector2 extent { get { return size; } }
	}


	public struct Bounds
	{
		public Vector3 center, size;
		public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
		public Vector3 extents { get { return size * 0.5f; } }
		public Vector3 min { get { return center - extents; } }
		public Vector3 max { get { return center + extents; } }
	}

	/// <summary>
	/// Empty here, while Unity's Collision2D carries the other collider, the rigidbodies and the
	/// contact points.
	/// </summary>
	public class Collision2D
	{
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public Vector2 point;
		public float distance;
	}

	public static class Physics2D
	{
		public static Vector2 gravity = new Vector2(0, -9.81f);
		static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

		static List<Collider2D> colliders()
		{
			List<Collider2D> list = new List<Collider2D>();
			foreach (GameObject g in World.objects())
				if (g.activeInHierarchy)
					foreach (Component c in g.live()) if (c is Collider2D col && col.enabled) list.Add(col);
			return list;
		}

		internal static bool overlaps(Collider2D a, Collider2D b)
		{
			Bounds x = a.bounds, y = b.bounds;
			return x.min.x < y.max.x && y.min.x < x.max.x && x.min.y < y.max.y && y.min.y < x.max.y;
		}

		internal static void step(float dt)
		{
			foreach (GameObject g in World.objects())
			{
				if (!g.activeInHierarchy) continue;
				Rigidbody2D rb = g.GetComponent<Rigidbody2D>();
				if (rb == null || rb.isKinematic && rb.velocity == Vector2.zero) continue;
				if (!rb.isKinematic) rb.velocity += gravity * rb.gravityScale * dt;
				g.transform.position += (Vector3)(rb.velocity * dt);
			}
			List<Collider2D> cols = colliders();
			HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < cols.Count; i++)
				for (int j = i + 1; j < cols.Count; j++)
				{
					Collider2D a = cols[i], b = cols[j];
					if (a.attachedRigidbody == null && b.attachedRigidbody == null) continue;
					if (a.attachedRigidbody != null && a.attachedRigidbody == b.attachedRigidbody) continue;
					if (!overlaps(a, b)) continue;
					if (!a.isTrigger && !b.isTrigger) separate(a, b);
					now.Add((a, b));
				}
			foreach (var p in now) notify(p.Item1, p.Item2, touching.Contains(p) ? "Stay" : "Enter");
			foreach (var p in touching.Where(p => !now.Contains(p)).ToList()) notify(p.Item1, p.Item2, "Exit");
			touching = now;
		}

		static void separate(Collider2D a, Collider2D b)
		{
			Rigidbody2D ra = a.attachedRigidbody, rb = b.attachedRigidbody;
			bool moveA = ra != null && !ra.isKinematic, moveB = rb != null && !rb.isKinematic;
			// Pushes out only a dynamic body that overlaps a static or kinematic one. Two dynamic
			// bodies stay overlapping, whereas Unity's solver separates both.
			if (moveA == moveB) return;
			Collider2D m = moveA ? a : b, s = moveA ? b : a;
			Rigidbody2D body = moveA ? ra : rb;
			Bounds x = m.bounds, y = s.bounds;
			float dx = x.center.x < y.center.x ? y.min.x - x.max.x : y.max.x - x.min.x;
			float dy = x.center.y < y.center.y ? y.min.y - x.max.y : y.max.y - x.min.y;
			if (Math.Abs(dy) <= Math.Abs(dx))
			{
				body.transform.position += new Vector3(0, dy, 0);
				if (body.velocity.y * dy < 0) body.velocity = new Vector2(body.velocity.x, 0);
			}
			else
			{
				body.transform.position += new Vector3(dx, 0, 0);
				if (body.velocity.x * dx < 0) body.velocity = new Vector2(0, body.velocity.y);
			}
		}

		static void notify(Collider2D a, Collider2D b, string phase)
		{
			if (a.isTrigger || b.isTrigger)
			{
				send(a.gameObject, "OnTrigger" + phase + "2D", b);
				send(b.gameObject, "OnTrigger" + phase + "2D", a);
			}
			else
			{
				send(a.gameObject, "OnCollision" + phase + "2D", new Collision2D());
				send(b.gameObject, "OnCollision" + phase + "2D", new Collision2D());
			}
		}

		static void send(GameObject g, string message, object arg)
		{
			if (g.destroyed || !g.activeInHierarchy) return;
			// Skips disabled behaviours, while Unity also sends trigger and collision messages to
			// disabled MonoBehaviours.
			foreach (Component c in g.live().ToList())
				if (c is Behaviour be && be.enabled && !(c is Collider2D)) Behaviour.sendMessage(c, message, arg);
		}

		public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction) { return RaycastAll(origin, direction, float.PositiveInfinity); }

		public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance)
		{
			List<RaycastHit2D> hits = new List<RaycastHit2D>();
			Vector2 d = direction.normalized;
			foreach (Collider2D c in colliders())
			{
				Bounds b = c.bounds;
				float tmin = 0, tmax = distance;
				if (!slab(origin.x, d.x, b.min.x, b.max.x, ref tmin, ref tmax) || !slab(origin.y, d.y, b.min.y, b.max.y, ref tmin, ref tmax)) continue;
				hits.Add(new RaycastHit2D { collider = c, distance = tmin, point = origin + d * tmin });
			}
			return hits.OrderBy(h => h.distance).ToArray();
		}

		static bool slab(float o, float d, float min, float max, ref float tmin, ref float tmax)
		{
			if (Math.Abs(d) < 1e-7f) return o >= min && o <= max;
			float t1 = (min - o) / d, t2 = (max - o) / d;
			if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
			tmin = Math.Max(tmin, t1); tmax = Math.Min(tmax, t2);
			return tmin <= tmax;
		}


		internal static void reset() { touching.Clear(); }
	}
}
