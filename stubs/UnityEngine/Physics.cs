// Stand-in for Unity 4's physics: Rigidbody, the colliders, CharacterController, Collision, Physics.Raycast.
// Plain physics: gravity and velocity for rigidbodies, spheres and axis-aligned boxes for colliders.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
		FreezeRotation = 112, FreezeAll = 126
	}

	public class Rigidbody : Component
	{
		public RigidbodyConstraints constraints;
		Vector3 speed;
		bool sleeping;

		/// <summary>Setting it wakes the body.</summary>
		public Vector3 velocity
		{
			get => speed;
			set { speed = value; sleeping = false; }
		}

		/// <summary>Still until a velocity is set.</summary>
		public void Sleep()
		{
			speed = Vector3.zero;
			sleeping = true;
		}

		internal void Move()
		{
			if (sleeping)
				return;
			speed += Physics.gravity * Time.deltaTime;
			if ((constraints & RigidbodyConstraints.FreezePositionX) != 0) speed.x = 0;
			if ((constraints & RigidbodyConstraints.FreezePositionY) != 0) speed.y = 0;
			if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) speed.z = 0;
			transform.position += speed * Time.deltaTime;
		}
	}

	public abstract class Collider : Component
	{
		public bool enabled = true;

		/// <summary>World centre and half extents; radius is negative for a box.</summary>
		internal abstract void Shape(out Vector3 center, out Vector3 half, out float radius);

		internal Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; !(t is null); t = t.parent)
					if (t.gameObject.GetComponent(typeof(Rigidbody)) is Rigidbody body)
						return body;
				return null;
			}
		}

		internal static Vector3 Abs(Vector3 v) => new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z));
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;

		internal override void Shape(out Vector3 c, out Vector3 half, out float r)
		{
			Vector3 scale = Abs(transform.lossyScale);
			c = transform.TransformPoint(center);
			r = radius * Math.Max(scale.x, Math.Max(scale.y, scale.z));
			half = new Vector3(r, r, r);
		}
	}

	/// <summary>Axis-aligned: the object's rotation is not applied.</summary>
	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal override void Shape(out Vector3 c, out Vector3 half, out float r)
		{
			c = transform.TransformPoint(center);
			half = Abs(Vector3.Scale(size, transform.lossyScale)) / 2;
			r = -1;
		}
	}

	[Flags]
	public enum CollisionFlags { None = 0, CollidedBelow = 4 }

	/// <summary>An upright box of height and 2 x radius.</summary>
	public class CharacterController : Collider
	{
		public Vector3 center;
		public float radius = 0.5f, height = 2;

		internal override void Shape(out Vector3 c, out Vector3 half, out float r)
		{
			c = transform.TransformPoint(center);
			half = Abs(Vector3.Scale(new Vector3(radius, height / 2, radius), transform.lossyScale));
			r = -1;
		}

		/// <summary>Moves by motion; landing on the top of another collider stops the fall there and
		/// reports CollidedBelow, as does standing on it.</summary>
		public CollisionFlags Move(Vector3 motion)
		{
			Shape(out Vector3 c, out Vector3 half, out _);
			float oldBottom = c.y - half.y;
			transform.position += motion;
			Shape(out c, out half, out _);
			CollisionFlags flags = CollisionFlags.None;
			foreach (Collider other in Physics.Colliders())
			{
				if (other == this)
					continue;
				other.Shape(out Vector3 oc, out Vector3 oh, out _);
				float top = oc.y + oh.y, bottom = c.y - half.y;
				if (Math.Abs(c.x - oc.x) <= half.x + oh.x && Math.Abs(c.z - oc.z) <= half.z + oh.z
						&& top >= bottom - 0.01f && top <= oldBottom + 0.01f)
				{
					transform.position += new Vector3(0, top - bottom, 0);
					c.y += top - bottom;
					flags = CollisionFlags.CollidedBelow;
				}
			}
			return flags;
		}
	}

	public class ControllerColliderHit
	{
		public Vector3 moveDirection;
	}

	public class Collision
	{
		/// <summary>The object of the other collider.</summary>
		public GameObject gameObject;
	}

	public struct RaycastHit
	{
		public Transform transform;
	}

	public static class Physics
	{
		internal static readonly Vector3 gravity = new Vector3(0, -9.81f, 0);
		internal static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		internal static List<Collider> Colliders() => Colliders(Host.Live());

		static List<Collider> Colliders(IEnumerable<Component> live) => live.OfType<Collider>().Where(c => c.enabled).ToList();

		/// <summary>Moves the rigidbodies, then sends OnCollisionEnter to each pair of overlapping colliders
		/// that starts to touch and OnCollisionStay to each that still does, where one of the two has a
		/// rigidbody: to the scripts of both objects, and of the rigidbody's object for a child collider.</summary>
		internal static void Step()
		{
			IEnumerable<Component> live = Host.Live();
			foreach (Rigidbody body in live.OfType<Rigidbody>())
				body.Move();
			List<Collider> colliders = Colliders(live);
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
					if ((ra is null && rb is null) || (!(ra is null) && ra == rb) || !Overlap(a, b))
						continue;
					now.Add((a, b));
					string message = touching.Contains((a, b)) ? "OnCollisionStay" : "OnCollisionEnter";
					Send(a, ra, b, message);
					Send(b, rb, a, message);
				}
			touching = now;
		}

		static void Send(Collider self, Rigidbody body, Collider other, string message)
		{
			var collision = new Collision { gameObject = other.gameObject };
			Host.Message(self.gameObject, message, collision);
			if (!(body is null) && body.gameObject != self.gameObject)
				Host.Message(body.gameObject, message, collision);
		}

		static bool Overlap(Collider a, Collider b)
		{
			a.Shape(out Vector3 ca, out Vector3 ha, out float ra);
			b.Shape(out Vector3 cb, out Vector3 hb, out float rb);
			if (ra >= 0 && rb >= 0)
				return (ca - cb).magnitude <= ra + rb;
			if (ra >= 0 || rb >= 0)
			{
				Vector3 c = ra >= 0 ? ca : cb, boxCenter = ra >= 0 ? cb : ca, half = ra >= 0 ? hb : ha;
				Vector3 d = c - boxCenter;
				var nearest = new Vector3(Mathf.Clamp(d.x, -half.x, half.x), Mathf.Clamp(d.y, -half.y, half.y), Mathf.Clamp(d.z, -half.z, half.z));
				return (d - nearest).magnitude <= Math.Max(ra, rb);
			}
			return Math.Abs(ca.x - cb.x) <= ha.x + hb.x && Math.Abs(ca.y - cb.y) <= ha.y + hb.y && Math.Abs(ca.z - cb.z) <= ha.z + hb.z;
		}

		/// <summary>The nearest enabled collider on the ray within distance, leaving out those the ray
		/// starts inside. The hit names the collider's rigidbody object where it has one.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance)
		{
			hit = new RaycastHit();
			direction = direction.normalized;
			float nearest = distance;
			foreach (Collider c in Colliders())
			{
				c.Shape(out Vector3 center, out Vector3 half, out float radius);
				float t = radius >= 0 ? RaySphere(origin - center, direction, radius) : RayBox(origin - center, direction, half);
				if (t >= 0 && t <= nearest)
				{
					nearest = t;
					hit.transform = (c.attachedRigidbody ?? (Component)c).transform;
				}
			}
			return !(hit.transform is null);
		}

		static float RaySphere(Vector3 o, Vector3 d, float r)
		{
			float b = Vector3.Dot(o, d), c = o.sqrMagnitude - r * r;
			if (c <= 0 || b * b - c < 0)
				return -1;
			float t = -b - (float)Math.Sqrt(b * b - c);
			return t >= 0 ? t : -1;
		}

		static float RayBox(Vector3 o, Vector3 d, Vector3 half)
		{
			float near = 0, far = float.MaxValue;
			float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, hs = { half.x, half.y, half.z };
			bool inside = true;
			for (int i = 0; i < 3; i++)
			{
				inside &= Math.Abs(os[i]) < hs[i];
				if (Math.Abs(ds[i]) < 1e-9f)
				{
					if (Math.Abs(os[i]) > hs[i])
						return -1;
					continue;
				}
				float t1 = (-hs[i] - os[i]) / ds[i], t2 = (hs[i] - os[i]) / ds[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			return inside || near > far ? -1 : near;
		}
	}
}
