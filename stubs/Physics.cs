// Stand-in for the Unity engine's 2D physics, kept plain: mass 1, axis-aligned boxes, bodies pushed
// out of solid boxes that have no body, and the collision and trigger messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public float gravityScale = 1;
		internal Vector2 force;
		public void AddForce(Vector2 f) => force += f;
		public void AddRelativeForce(Vector2 f) => force += (Vector2)(transform.rotation * (Vector3)f);
	}

	public class Collider2D : Component {
		public Vector2 size = new Vector2(1, 1);
		public Vector2 offset;
		public bool isTrigger;
		/// <summary>
		/// The box ignores the transform's rotation and scale, unlike Unity's box collider, which
		/// follows both.
		/// </summary>
		internal Vector2 min => (Vector2)transform.position + offset - size * 0.5f;
		internal Vector2 max => min + size;
	}

	public class Collision2D {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
	}

	public struct RaycastHit2D {
		public Collider2D collider;
		public static implicit operator bool(RaycastHit2D hit) => hit.collider;
	}

	public struct LayerMask {
		public int value;
		static Dictionary<string, int> layers = new Dictionary<string, int>{ ["Default"] = 0 };
		public static implicit operator int(LayerMask mask) => mask.value;
		public static implicit operator LayerMask(int value) => new LayerMask{ value = value };
		// Names other than Default get the user layers from 8 on, in the order they are first asked.
		public static int NameToLayer(string name){
			// Unity instead gives -1 for a name that no layer in its settings has.
			if(!layers.TryGetValue(name, out int layer)) layers[name] = layer = layers.Count + 7;
			return layer;
		}
	}

	public static class Physics2D {
		public static Vector2 gravity = new Vector2(0, -9.81f);
		internal static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

		static List<Collider2D> Colliders(int mask) => Host.objects.Where(o => o.Live && (mask & 1 << o.layer) != 0).SelectMany(o => o.components.OfType<Collider2D>()).ToList();

		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask){
			foreach(Collider2D c in Colliders(layerMask)){
				float near = 0, far = distance;
				for(int a = 0; a < 2; a++){
					if(direction[a] == 0){
						if(origin[a] < c.min[a] || origin[a] > c.max[a]) far = -1;
						continue;
					}
					float t0 = (c.min[a] - origin[a]) / direction[a], t1 = (c.max[a] - origin[a]) / direction[a];
					near = Math.Max(near, Math.Min(t0, t1));
					far = Math.Min(far, Math.Max(t0, t1));
				}
				// This returns the first collider in object order that the ray crosses, not the
				// nearest as Unity does, and the hit carries no point or distance.
				if(near <= far) return new RaycastHit2D{ collider = c };
			}
			return new RaycastHit2D();
		}

		public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask) => Colliders(layerMask).FirstOrDefault(c =>
			(new Vector2(Mathf.Clamp(point.x, c.min.x, c.max.x), Mathf.Clamp(point.y, c.min.y, c.max.y)) - point).magnitude <= radius);

		static Vector2 Overlap(Collider2D a, Collider2D b) => new Vector2(Math.Min(a.max.x, b.max.x) - Math.Max(a.min.x, b.min.x), Math.Min(a.max.y, b.max.y) - Math.Max(a.min.y, b.min.y));

		internal static void Step(){
			float dt = Time.deltaTime;
			var now = new HashSet<(Collider2D, Collider2D)>();
			List<Collider2D> all = Colliders(-1);
			foreach(Rigidbody2D body in Host.objects.Where(o => o.Live).SelectMany(o => o.components.OfType<Rigidbody2D>()).ToList()){
				body.velocity += (gravity * body.gravityScale + body.force) * dt;
				body.force = Vector2.zero;
				body.transform.position += (Vector3)(body.velocity * dt);
				foreach(Collider2D mine in body.gameObject.components.OfType<Collider2D>()){
					// The deepest overlap is settled first, so a body sliding along a row of boxes does
					// not catch on the seams between them.
					foreach(Collider2D other in all.Where(c => c.gameObject != body.gameObject).OrderByDescending(c => Overlap(mine, c).x * Overlap(mine, c).y)){
						Vector2 o = Overlap(mine, other);
						if(o.x <= 0 || o.y <= 0) continue;
						now.Add(mine.GetHashCode() < other.GetHashCode() ? (mine, other) : (other, mine));
						if(mine.isTrigger || other.isTrigger || other.rigidbody2D) continue;
						int axis = o.x < o.y ? 0 : 1;
						float side = Math.Sign(mine.min[axis] + mine.max[axis] - other.min[axis] - other.max[axis]);
						body.transform.position += (Vector3)(axis == 0 ? new Vector2(side * o.x, 0) : new Vector2(0, side * o.y));
						if(body.velocity[axis] * side < 0){
							if(axis == 0) body.velocity.x = 0; else body.velocity.y = 0;
						}
					}
				}
			}
			foreach(var p in now.Except(contacts)) Message(p, "Enter");
			// Only trigger pairs get Stay here; Unity also sends OnCollisionStay2D on every frame
			// a collision lasts.
			foreach(var p in now.Where(p => p.Item1.isTrigger || p.Item2.isTrigger)) Message(p, "Stay");
			foreach(var p in contacts.Except(now)) Message(p, "Exit");
			contacts = now;
		}

		static void Message((Collider2D a, Collider2D b) p, string phase){
			bool trigger = p.a.isTrigger || p.b.isTrigger;
			foreach(var (to, other) in new[]{ (p.a, p.b), (p.b, p.a) }){
				if(!to.gameObject.Live) continue;
				if(trigger) Host.Send(to.gameObject, "OnTrigger" + phase + "2D", other, false);
				else Host.Send(to.gameObject, "OnCollision" + phase + "2D", new Collision2D{ gameObject = other.gameObject }, false);
			}
		}
	}
}
