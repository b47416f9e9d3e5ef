// Stand-in for the Unity engine's physics: box-shaped colliders, ray casts, trigger messages and the character controller.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public struct Bounds {
		public Vector3 center, size;

		public Bounds (Vector3 center, Vector3 size) { this.center = center; this.size = size; }

		public Vector3 min { get { return center - size / 2; } }
		public Vector3 max { get { return center + size / 2; } }

		public bool Contains (Vector3 p) {
			return p.x >= min.x && p.x <= max.x && p.y >= min.y && p.y <= max.y && p.z >= min.z && p.z <= max.z;
		}

		public bool Intersects (Bounds b) {
			return min.x <= b.max.x && max.x >= b.min.x && min.y <= b.max.y && max.y >= b.min.y && min.z <= b.max.z && max.z >= b.min.z;
		}

		public bool IntersectRay (Vector3 origin, Vector3 direction, out float distance) {
			float[] o = { origin.x, origin.y, origin.z }, d = { direction.x, direction.y, direction.z };
			float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
			float near = 0, far = float.MaxValue;
			distance = 0;
			for (int i = 0; i < 3; i++) {
				if (Math.Abs(d[i]) < 1e-8f) {
					if (o[i] < lo[i] || o[i] > hi[i]) {
						return false;
					}
					continue;
				}
				float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
				if (near > far) {
					return false;
				}
			}
			distance = near;
			return true;
		}
	}

	public struct RaycastHit {
		public Vector3 point;
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider.transform; } }
	}

	public class Collider : Behaviour {
		public bool isTrigger;
		internal HashSet<Collider> touching = new HashSet<Collider>();

		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public class BoxCollider : Collider {
		public Vector3 center;
		public Vector3 size = Vector3.one;

		public override Bounds bounds { get { return new Bounds(transform.position + center, size); } }
	}

	public class MeshCollider : Collider {
		public override Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
	}

	public class CharacterController : Collider {
		public Vector3 center = new Vector3(0, 1, 0);
		public float radius = 0.5f;
		public float height = 2;
		public bool isGrounded { get; private set; }

		public override Bounds bounds { get { return new Bounds(transform.position + center, new Vector3(radius * 2, height, radius * 2)); } }

		public void Move (Vector3 motion) {
			Vector3 p = transform.position + motion;
			isGrounded = p.y <= 0;
			if (isGrounded) {
				p.y = 0;
			}
			transform.position = p;
		}
	}

	public static class Physics {
		static IEnumerable<Collider> Solid () {
			return Object.FindObjectsOfType<Collider>().Where(c => c.enabled && !c.isTrigger);
		}

		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo) {
			return Raycast(origin, direction, out hitInfo, float.MaxValue);
		}

		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) {
			hitInfo = new RaycastHit { distance = float.MaxValue };
			Vector3 dir = direction.normalized;
			foreach (Collider c in Solid()) {
				float d;
				if (!c.bounds.Contains(origin) && c.bounds.IntersectRay(origin, dir, out d) && d <= maxDistance && d < hitInfo.distance) {
					hitInfo = new RaycastHit { point = origin + dir * d, distance = d, collider = c };
				}
			}
			return hitInfo.collider != null;
		}

		internal static void SendTriggers () {
			foreach (Collider trigger in Object.FindObjectsOfType<Collider>().Where(c => c.isTrigger)) {
				if (!trigger.enabled) {
					trigger.touching.Clear();
					continue;
				}
				Collider[] inside = Object.FindObjectsOfType<Collider>().Where(c => c.enabled && c.gameObject != trigger.gameObject && c.bounds.Intersects(trigger.bounds)).ToArray();
				foreach (Collider other in inside) {
					Host.Send(trigger.gameObject, trigger.touching.Add(other) ? "OnTriggerEnter" : "OnTriggerStay", other);
				}
				foreach (Collider gone in trigger.touching.Where(c => !inside.Contains(c)).ToArray()) {
					trigger.touching.Remove(gone);
					Host.Send(trigger.gameObject, "OnTriggerExit", gone);
				}
			}
		}
	}
}
