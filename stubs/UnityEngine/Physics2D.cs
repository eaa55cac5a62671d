// Stand-in for UnityEngine's 2D physics queries that the game's scripts call: colliders as boxes
// on the object's position and scale, point and ray queries, layers by name. Trigger messages
// are sent by Host.Frame.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class Collider2D : Behaviour {
		public bool isTrigger { get; set; }

		internal virtual Vector2 Size { get { return new Vector2(0, 0); } }

		public Bounds bounds { get { return new Bounds(transform.position, Vector3.Abs(Vector3.Scale(Size, transform.lossyScale))); } }
	}

	public class BoxCollider2D : Collider2D {
		public Vector2 size { get; set; } = new Vector2(1, 1);

		internal override Vector2 Size { get { return size; } }
	}

	public struct RaycastHit2D {
		public Collider2D collider { get; internal set; }

		public static implicit operator bool (RaycastHit2D hit) { return hit.collider != null; }
	}

	public static class LayerMask {
		/// <summary>-1 for a name the host did not give a layer (Host.Layer).</summary>
		public static int NameToLayer (string name) {
			return Host.layers.Where(l => l.Value == name).Select(l => l.Key).DefaultIfEmpty(-1).First();
		}
	}

	public static class Physics2D {
		internal static IEnumerable<Collider2D> Colliders () {
			return Host.SceneObjects().SelectMany(g => g.GetComponents<Collider2D>()).Where(c => c.enabled);
		}

		public static Collider2D OverlapPoint (Vector2 point, int layerMask = -1) {
			return OverlapPointAll(point).FirstOrDefault(c => (layerMask & 1 << c.gameObject.layer) != 0);
		}

		public static Collider2D[] OverlapPointAll (Vector2 point) {
			return Colliders().Where(c => c.bounds.Contains2D(point)).ToArray();
		}

		/// <summary>The nearest collider along the ray, one holding the origin at distance 0.</summary>
		public static RaycastHit2D Raycast (Vector2 origin, Vector2 direction) {
			Collider2D best = null;
			float bestDistance = float.MaxValue;
			foreach (Collider2D c in Colliders()) {
				Bounds b = c.bounds;
				float near = 0, far = float.MaxValue;
				bool hit = Slab(origin.x, direction.x, b.min.x, b.max.x, ref near, ref far)
					&& Slab(origin.y, direction.y, b.min.y, b.max.y, ref near, ref far);
				if (hit && near < bestDistance) {
					best = c;
					bestDistance = near;
				}
			}
			return new RaycastHit2D { collider = best };
		}

		private static bool Slab (float o, float d, float min, float max, ref float near, ref float far) {
			if (d == 0) return o >= min && o <= max;
			float t1 = (min - o) / d, t2 = (max - o) / d;
			near = System.Math.Max(near, System.Math.Min(t1, t2));
			far = System.Math.Min(far, System.Math.Max(t1, t2));
			return near <= far;
		}
	}
}
