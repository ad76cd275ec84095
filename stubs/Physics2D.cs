// Stand-in for the Unity engine's 2D physics, plain: box colliders centred on their transforms,
// bodies that fall with gravity and move by their velocity, pushed out of solid colliders
// vertically, with the trigger and collision messages.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public struct LayerMask
	{
		public int value;
	}

	public struct RaycastHit2D
	{
		public Transform transform;
	}

	public class Collision2D
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
	}

	public class Collider2D : Behaviour
	{
		public Vector2 size = new Vector2(1, 1);
		public bool isTrigger;

		internal Vector2 min => (Vector2)transform.position - size * 0.5f;
		internal Vector2 max => (Vector2)transform.position + size * 0.5f;
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public bool isKinematic;

		/// One fixed step (0.02 s) of the force on a mass of 1.
		public void AddForce(Vector2 force) => velocity += force * 0.02f;
	}

	public static class Physics2D
	{
		public static Vector2 gravity = new Vector2(0, -9.81f);
		internal static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

		static IEnumerable<Collider2D> Colliders(int mask, bool activeOnly = true) => Engine.objects
			.Where(g => (!activeOnly || g.activeInHierarchy) && (mask >> g.layer & 1) == 1)
			.SelectMany(g => g.components.OfType<Collider2D>()).ToList();

		public static Collider2D OverlapCircle(Vector2 point, float radius, LayerMask layerMask) =>
			Colliders(layerMask.value).FirstOrDefault(c =>
			{
				float dx = System.Math.Max(System.Math.Max(c.min.x - point.x, point.x - c.max.x), 0);
				float dy = System.Math.Max(System.Math.Max(c.min.y - point.y, point.y - c.max.y), 0);
				return dx * dx + dy * dy < radius * radius;
			});

		/// The collider nearest to start that the segment passes through the inside of.
		public static RaycastHit2D Linecast(Vector2 start, Vector2 end, LayerMask layerMask)
		{
			Collider2D nearest = null;
			float best = 2;
			foreach (var c in Colliders(layerMask.value))
			{
				float enter = 0, exit = 1;
				float[] a = { start.x, start.y }, d = { end.x - start.x, end.y - start.y }, lo = { c.min.x, c.min.y }, hi = { c.max.x, c.max.y };
				for (int i = 0; i < 2; i++)
				{
					if (d[i] == 0)
					{
						if (a[i] <= lo[i] || a[i] >= hi[i])
							exit = -1;
						continue;
					}
					float t0 = (lo[i] - a[i]) / d[i], t1 = (hi[i] - a[i]) / d[i];
					enter = System.Math.Max(enter, System.Math.Min(t0, t1));
					exit = System.Math.Min(exit, System.Math.Max(t0, t1));
				}
				if (enter < exit && enter < best)
				{
					best = enter;
					nearest = c;
				}
			}
			return new RaycastHit2D { transform = nearest?.transform };
		}

		static bool Overlap(Collider2D a, Collider2D b) =>
			a.min.x < b.max.x && b.min.x < a.max.x && a.min.y < b.max.y && b.min.y < a.max.y;

		internal static void Simulate()
		{
			foreach (var body in Engine.objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Rigidbody2D>()).Where(b => b != null).ToList())
			{
				var col = body.GetComponent<Collider2D>();
				var moved = Vector2.zero;
				if (!body.isKinematic)
				{
					body.velocity += gravity * Time.deltaTime;
					moved = body.velocity * Time.deltaTime;
					body.transform.position += (Vector3)moved;
				}
				if (col == null)
					continue;
				foreach (var other in Colliders(~0, false))
				{
					bool trigger = other.isTrigger || col.isTrigger;
					var pair = (col, other);
					if (other == col || !trigger && body.isKinematic)
						continue;
					if (!other.gameObject.activeInHierarchy || !body.gameObject.activeInHierarchy)
					{
						contacts.Remove(pair);
						continue;
					}
					bool over = Overlap(col, other);
					if (over && !trigger)
					{
						// Pushed back out vertically the way it came, its vertical velocity stopped.
						var p = body.transform.position;
						float gap = (col.size.y + other.size.y) / 2;
						p.y = other.transform.position.y + (moved.y <= 0 ? gap : -gap);
						body.transform.position = p;
						body.velocity = new Vector2(body.velocity.x, 0);
					}
					if (over == contacts.Contains(pair))
						continue;
					if (over)
						contacts.Add(pair);
					else
						contacts.Remove(pair);
					if (trigger)
					{
						string message = over ? "OnTriggerEnter2D" : "OnTriggerExit2D";
						Engine.Message(body.gameObject, message, other);
						Engine.Message(other.gameObject, message, col);
					}
					else if (over)
					{
						Engine.Message(body.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = other.gameObject });
						Engine.Message(other.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = body.gameObject });
					}
				}
			}
		}
	}
}
