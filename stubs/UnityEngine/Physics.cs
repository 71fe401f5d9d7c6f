// A plain stand-in for the Unity engine (not Unity's code): colliders as boxes along the world axes,
// raycasts, rigidbodies that move each frame and report their contacts, the character controller,
// the camera's perspective view and a nav-mesh agent that walks straight to its destination.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public abstract class Collider : Component
	{
		public bool enabled = true;
		internal abstract void Box(out Vector3 center, out Vector3 half);

		/// <summary>Slab test: the distance along the ray to the box, and the normal of the face hit; none from inside.</summary>
		internal bool Hit(Ray ray, out float distance, out Vector3 normal)
		{
			Vector3 c, h;
			Box(out c, out h);
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			normal = Vector3.zero;
			int axis = 0;
			for (int i = 0; i < 3; i++)
			{
				float o = ray.origin[i] - c[i], d = ray.direction[i];
				if (Math.Abs(d) < 1e-9f) { if (Math.Abs(o) > h[i]) { distance = 0; return false; } continue; }
				float t1 = (-h[i] - o) / d, t2 = (h[i] - o) / d;
				if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
				if (t1 > near) { near = t1; axis = i; }
				far = Math.Min(far, t2);
			}
			distance = near;
			normal[axis] = ray.direction[axis] > 0 ? -1 : 1;
			return near <= far && near >= 0;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		internal override void Box(out Vector3 c, out Vector3 h)
		{
			c = transform.TransformPoint(center);
			Vector3 s = transform.lossyScale;
			h = new Vector3(Math.Abs(s.x * size.x), Math.Abs(s.y * size.y), Math.Abs(s.z * size.z)) / 2;
		}
	}

	public class CharacterController : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		public float height = 2f;
		internal override void Box(out Vector3 c, out Vector3 h)
		{
			c = transform.TransformPoint(center);
			h = Vector3.Scale(transform.lossyScale, new Vector3(radius, height / 2, radius));
		}
		public void Move(Vector3 motion) { transform.position = transform.position + motion; }
	}

	public struct RaycastHit
	{
		public Vector3 point, normal;
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider.transform; } }
	}

	public struct ContactPoint { public Vector3 point, normal; }

	public class Collision
	{
		public Collider collider;
		public ContactPoint[] contacts;
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
	}

	public class Rigidbody : Component
	{
		public bool useGravity = true;
		Vector3 v;
		[NonSerialized] internal bool resting;
		public Vector3 velocity { get { return v; } set { v = value; resting = false; } }
		/// <summary>A force for one frame on a body of mass 1.</summary>
		public void AddForceAtPosition(Vector3 force, Vector3 position) { velocity = v + force * Engine.FrameTime; }
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		static HashSet<Tuple<Collider, Collider>> ignored = new HashSet<Tuple<Collider, Collider>>();
		static HashSet<int> ignoredLayers = new HashSet<int>();
		internal static void Clear() { ignored.Clear(); ignoredLayers.Clear(); }

		public static void IgnoreCollision(Collider a, Collider b) { ignored.Add(Tuple.Create(a, b)); ignored.Add(Tuple.Create(b, a)); }
		public static void IgnoreLayerCollision(int a, int b) { ignoredLayers.Add(a * 32 + b); ignoredLayers.Add(b * 32 + a); }

		static IEnumerable<Collider> Colliders()
		{
			return Engine.Live.SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled && !c.destroyed);
		}

		static List<RaycastHit> Cast(Ray ray, float distance, IEnumerable<Collider> colliders)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (Collider c in colliders)
			{
				float d; Vector3 n;
				if (c.Hit(ray, out d, out n) && d <= distance)
					hits.Add(new RaycastHit { collider = c, distance = d, normal = n, point = ray.origin + ray.direction * d });
			}
			return hits.OrderBy(h => h.distance).ToList();
		}

		/// <summary>Every collider on a layer of the mask that the ray meets within the distance, nearest first.</summary>
		public static RaycastHit[] RaycastAll(Ray ray, float distance, int layerMask)
		{
			return Cast(ray, distance, Colliders().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0)).ToArray();
		}

		/// <summary>
		/// Moves each rigidbody along its velocity. The path from its last position is swept, so that it
		/// cannot pass a collider between two frames; at a contact it stops there and both objects
		/// get OnCollisionEnter once.
		/// </summary>
		internal static void Step()
		{
			float dt = Time.deltaTime;
			List<Collider> colliders = Colliders().ToList();
			foreach (Rigidbody rb in Engine.Live.SelectMany(g => g.components.OfType<Rigidbody>()).ToList())
			{
				if (rb.destroyed || rb.resting || dt == 0) continue;
				if (rb.useGravity) rb.velocity = rb.velocity + gravity * dt;
				Vector3 move = rb.velocity * dt;
				float length = move.magnitude;
				if (length == 0) continue;
				Collider own = rb.collider;
				GameObject body = rb.gameObject;
				List<RaycastHit> hits = Cast(new Ray(rb.transform.position, move), length, colliders.Where(c =>
					!body.Tree().Contains(c.gameObject) && (own == null || !ignored.Contains(Tuple.Create(own, c)))
					&& !ignoredLayers.Contains(body.layer * 32 + c.gameObject.layer)));
				if (hits.Count == 0) { rb.transform.position = rb.transform.position + move; continue; }
				RaycastHit hit = hits[0];
				rb.transform.position = hit.point;
				rb.velocity = Vector3.zero;
				rb.resting = true;
				ContactPoint[] contact = { new ContactPoint { point = hit.point, normal = hit.normal } };
				body.SendMessage("OnCollisionEnter", new Collision { collider = hit.collider, contacts = contact }, SendMessageOptions.DontRequireReceiver);
				if (own != null)
					hit.collider.gameObject.SendMessage("OnCollisionEnter", new Collision { collider = own, contacts = contact }, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public static Camera main
		{
			get { return Engine.Live.Where(g => g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled); }
		}
		float Tan { get { return (float)Math.Tan(fieldOfView * Math.PI / 360); } }
		float Aspect { get { return (float)Screen.width / Screen.height; } }

		/// <summary>The ray from the camera through a screen point (pixels from the bottom left).</summary>
		public Ray ScreenPointToRay(Vector3 p)
		{
			Vector3 d = new Vector3((2 * p.x / Screen.width - 1) * Tan * Aspect, (2 * p.y / Screen.height - 1) * Tan, 1);
			return new Ray(transform.position, transform.rotation * d);
		}
		/// <summary>The screen point (pixels from the bottom left, z the depth) of a world point.</summary>
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			return new Vector3((l.x / l.z / (Tan * Aspect) + 1) * Screen.width / 2, (l.y / l.z / Tan + 1) * Screen.height / 2, l.z);
		}
	}

	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		Vector3 destination;
		bool going;
		public bool SetDestination(Vector3 target) { destination = target; going = true; return true; }
		public float remainingDistance { get { return going ? Vector3.Distance(transform.position, destination) : 0; } }
		void Update()
		{
			Vector3 to = destination - transform.position;
			if (!going || to.magnitude < 1e-3f) return;
			float step = Math.Min(speed * Time.deltaTime, to.magnitude);
			transform.rotation = Quaternion.LookRotation(new Vector3(to.x, 0, to.z));
			transform.position = transform.position + to.normalized * step;
		}
	}
}
