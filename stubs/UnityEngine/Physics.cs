// Stand-in for the game engine's physics (UnityEngine is not on these machines): axis-aligned boxes only,
// a character controller that slides on them, triggers, and ray casts.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	[Flags]
	public enum CollisionFlags { None = 0, CollidedSides = 1, CollidedAbove = 2, CollidedBelow = 4 }

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		/// <summary>World-space box.</summary>
		internal virtual void Bounds(out Vector3 min, out Vector3 max) { min = max = transform.position; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;
		/// <summary>
		/// The box is the axis-aligned hull of the eight transformed corners, so a rotated box
		/// collides as its larger enclosing box, unlike Unity's oriented box.
		/// </summary>
		internal override void Bounds(out Vector3 min, out Vector3 max)
		{
			min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
			max = -min;
			for (int i = 0; i < 8; i++)
			{
				Vector3 corner = center + Vector3.Scale(size * 0.5f, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1));
				Vector3 p = transform.TransformPoint(corner);
				for (int a = 0; a < 3; a++) { min[a] = Math.Min(min[a], p[a]); max[a] = Math.Max(max[a], p[a]); }
			}
		}
	}

	public class ControllerColliderHit
	{
		public Collider collider;
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public class CharacterController : Collider
	{
		public Vector3 center = new Vector3(0, 1, 0);
		public float radius = 0.4f;
		public float height = 2f;
		internal HashSet<Collider> m_Triggers = new HashSet<Collider>();

		internal override void Bounds(out Vector3 min, out Vector3 max) { Box(transform.position, out min, out max); }
		/// <summary>
		/// The controller is this axis-aligned box rather than Unity's capsule, and Move has no
		/// skin width, step offset or slope limit.
		/// </summary>
		void Box(Vector3 pos, out Vector3 min, out Vector3 max)
		{
			Vector3 half = new Vector3(radius, height / 2, radius);
			min = pos + center - half;
			max = pos + center + half;
		}

		/// <summary>Leaves any box it starts in, then moves axis by axis, stopping at solid boxes; reports what it touched.</summary>
		public CollisionFlags Move(Vector3 motion)
		{
			CollisionFlags flags = CollisionFlags.None;
			List<Collider> hits = new List<Collider>();
			List<Collider> solids = Physics.Colliders().Where(c => !c.isTrigger && c.gameObject != gameObject && !Physics.Ignored(this, c)).ToList();
			Vector3 pos = transform.position, min, max, cmin, cmax;
			// A move that starts inside a box first leaves it the shortest way.
			foreach (Collider c in solids)
			{
				Box(pos, out min, out max);
				c.Bounds(out cmin, out cmax);
				if (!Physics.Overlap(min, max, cmin, cmax)) continue;
				int axis = 0;
				float push = float.MaxValue;
				for (int a = 0; a < 3; a++)
					foreach (float p in new[] { cmax[a] - min[a], cmin[a] - max[a] })
						if (Math.Abs(p) < Math.Abs(push)) { axis = a; push = p; }
				pos[axis] += push;
			}
			foreach (int axis in new[] { 0, 2, 1 })
			{
				float d = motion[axis];
				if (d == 0) continue;
				pos[axis] += d;
				foreach (Collider c in solids)
				{
					Box(pos, out min, out max);
					c.Bounds(out cmin, out cmax);
					if (!Physics.Overlap(min, max, cmin, cmax)) continue;
					float ext = axis == 1 ? height / 2 : radius;
					pos[axis] = d > 0 ? cmin[axis] - ext - center[axis] : cmax[axis] + ext - center[axis];
					flags |= axis != 1 ? CollisionFlags.CollidedSides : d < 0 ? CollisionFlags.CollidedBelow : CollisionFlags.CollidedAbove;
					if (!hits.Contains(c)) hits.Add(c);
				}
			}
			if (motion.y <= 0 && (flags & CollisionFlags.CollidedBelow) == 0)
			{
				// Standing still on a top also counts as touching below.
				Box(pos, out min, out max);
				foreach (Collider c in solids)
				{
					c.Bounds(out cmin, out cmax);
					if (cmax.y <= min.y + 1e-3f && cmax.y >= min.y - 0.05f && min.x < cmax.x && max.x > cmin.x && min.z < cmax.z && max.z > cmin.z)
						flags |= CollisionFlags.CollidedBelow;
				}
			}
			transform.position = pos;
			foreach (Collider c in hits)
				gameObject.Message("OnControllerColliderHit", new ControllerColliderHit { collider = c }, false);
			return flags;
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;
	}

	public static class Physics
	{
		internal static HashSet<KeyValuePair<Collider, Collider>> s_Ignored = new HashSet<KeyValuePair<Collider, Collider>>();

		/// <summary>
		/// There is no way to undo an ignore here, whereas Unity's third argument can restore the
		/// collision.
		/// </summary>
		public static void IgnoreCollision(Collider a, Collider b) { s_Ignored.Add(new KeyValuePair<Collider, Collider>(a, b)); s_Ignored.Add(new KeyValuePair<Collider, Collider>(b, a)); }
		internal static bool Ignored(Collider a, Collider b) { return s_Ignored.Contains(new KeyValuePair<Collider, Collider>(a, b)); }

		internal static IEnumerable<Collider> Colliders()
		{
			return Host.s_Objects.Where(g => g.active && !g.m_Destroyed).SelectMany(g => g.m_Components).OfType<Collider>().Where(c => c.enabled).ToList();
		}

		internal static bool Overlap(Vector3 amin, Vector3 amax, Vector3 bmin, Vector3 bmax)
		{
			const float eps = 1e-4f;
			for (int a = 0; a < 3; a++)
				if (amin[a] >= bmax[a] - eps || amax[a] <= bmin[a] + eps) return false;
			return true;
		}

		/// <summary>All boxes the ray meets within distance, nearest first; a box holding the origin is not met.</summary>
		static List<RaycastHit> Cast(Vector3 origin, Vector3 dir, float distance, int layerMask)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			dir = dir.normalized;
			foreach (Collider c in Colliders())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				Vector3 min, max;
				c.Bounds(out min, out max);
				float tmin = 0, tmax = distance;
				bool inside = true, miss = false;
				for (int a = 0; a < 3 && !miss; a++)
				{
					if (origin[a] < min[a] || origin[a] > max[a]) inside = false;
					if (Math.Abs(dir[a]) < 1e-8f) { miss = origin[a] < min[a] || origin[a] > max[a]; continue; }
					float t1 = (min[a] - origin[a]) / dir[a], t2 = (max[a] - origin[a]) / dir[a];
					tmin = Math.Max(tmin, Math.Min(t1, t2));
					tmax = Math.Min(tmax, Math.Max(t1, t2));
					miss = tmin > tmax;
				}
				if (!miss && !inside) hits.Add(new RaycastHit { point = origin + dir * tmin, distance = tmin, collider = c });
			}
			return hits.OrderBy(h => h.distance).ToList();
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
		{
			List<RaycastHit> hits = Cast(origin, direction, distance, layerMask);
			hitInfo = hits.FirstOrDefault();
			return hits.Count > 0;
		}

		/// <summary>
		/// Hits come sorted nearest first here; Unity's RaycastAll gives them in no set order.
		/// </summary>
		public static RaycastHit[] RaycastAll(Ray ray, float distance) { return Cast(ray.origin, ray.direction, distance, ~0).ToArray(); }

		/// <summary>Sends OnTriggerEnter to both sides when a character controller first overlaps a trigger.</summary>
		internal static void Step()
		{
			// Only controllers against triggers are checked, and only OnTriggerEnter is sent;
			// there is no OnTriggerStay or OnTriggerExit.
			List<Collider> all = Colliders().ToList();
			foreach (CharacterController cc in all.OfType<CharacterController>())
			{
				Vector3 min, max, tmin, tmax;
				cc.Bounds(out min, out max);
				HashSet<Collider> now = new HashSet<Collider>();
				foreach (Collider t in all)
				{
					if (!t.isTrigger || t.gameObject == cc.gameObject || Ignored(cc, t)) continue;
					t.Bounds(out tmin, out tmax);
					if (Overlap(min, max, tmin, tmax)) now.Add(t);
				}
				foreach (Collider t in now)
					if (!cc.m_Triggers.Contains(t))
					{
						cc.gameObject.Message("OnTriggerEnter", t, false);
						t.gameObject.Message("OnTriggerEnter", cc, false);
					}
				cc.m_Triggers = now;
			}
		}
	}
}
