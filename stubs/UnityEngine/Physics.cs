// Stand-in for UnityEngine's physics in its plainest working form: a collider is a sphere or an
// axis-aligned box at its transform (a capsule is taken as its sphere); rays, sphere overlaps,
// falling rigidbodies with a first-contact message, and trigger entries.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
	}

	public struct ContactPoint
	{
		public Vector3 point;
	}

	public class Collision
	{
		public ContactPoint[] contacts;
	}

	public abstract class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Vector3 center;

		internal Vector3 Center => transform.position + transform.rotation * center;

		public abstract Vector3 ClosestPoint(Vector3 position);

		internal abstract bool Overlaps(Collider other);

		/// <summary>The distance along the ray to the surface; a ray that starts inside meets nothing.</summary>
		internal abstract bool Raycast(Ray ray, out float distance);
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;

		public override Vector3 ClosestPoint(Vector3 position)
		{
			Vector3 d = position - Center;
			return d.magnitude <= radius ? position : Center + d.normalized * radius;
		}

		internal override bool Overlaps(Collider other) => Vector3.Distance(other.ClosestPoint(Center), Center) <= radius;

		internal override bool Raycast(Ray ray, out float distance)
		{
			Vector3 oc = ray.origin - Center;
			float b = Vector3.Dot(oc, ray.direction), c = Vector3.Dot(oc, oc) - radius * radius, disc = b * b - c;
			distance = -b - (float)Math.Sqrt(Math.Max(disc, 0));
			return c > 0 && disc >= 0 && distance >= 0;
		}
	}

	/// <summary>
	/// A capsule here is only a sphere of its radius with no height, unlike Unity's capsule, which
	/// stretches along its height axis.
	/// </summary>
	public class CapsuleCollider : SphereCollider { }

	public class BoxCollider : Collider
	{
		public Vector3 size = new Vector3(1, 1, 1);

		/// <summary>
		/// The extents ignore rotation and scale, so the box stays axis-aligned, whereas Unity's
		/// box turns and scales with its transform.
		/// </summary>
		Vector3 Min => Center - size * 0.5f;
		Vector3 Max => Center + size * 0.5f;

		public override Vector3 ClosestPoint(Vector3 p) => new Vector3(Mathf.Clamp(p.x, Min.x, Max.x), Mathf.Clamp(p.y, Min.y, Max.y), Mathf.Clamp(p.z, Min.z, Max.z));

		internal override bool Overlaps(Collider other)
		{
			if (!(other is BoxCollider box)) return other.Overlaps(this);
			return Min.x <= box.Max.x && box.Min.x <= Max.x && Min.y <= box.Max.y && box.Min.y <= Max.y && Min.z <= box.Max.z && box.Min.z <= Max.z;
		}

		internal override bool Raycast(Ray ray, out float distance)
		{
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			Slab(ray.origin.x, ray.direction.x, Min.x, Max.x, ref near, ref far);
			Slab(ray.origin.y, ray.direction.y, Min.y, Max.y, ref near, ref far);
			Slab(ray.origin.z, ray.direction.z, Min.z, Max.z, ref near, ref far);
			distance = near;
			return near >= 0 && near <= far;
		}

		static void Slab(float origin, float direction, float min, float max, ref float near, ref float far)
		{
			if (Math.Abs(direction) < 1e-8f)
			{
				if (origin < min || origin > max) far = float.NegativeInfinity;
				return;
			}
			float t1 = (min - origin) / direction, t2 = (max - origin) / direction;
			near = Math.Max(near, Math.Min(t1, t2));
			far = Math.Min(far, Math.Max(t1, t2));
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1;
		internal bool touching;

		/// <summary>As Unity's default force mode over one 0.02 s physics step.</summary>
		public void AddForce(Vector3 force) => velocity += force / mass * 0.02f;
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		static HashSet<(Collider, Collider)> inside = new HashSet<(Collider, Collider)>();

		static List<Collider> Colliders() => Engine.Components<Collider>().FindAll(c => c.enabled);

		/// <summary>The nearest enabled collider the ray meets, passing trigger colliders by.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = default;
			bool hit = false;
			// Triggers are skipped, unlike Unity, where raycasts hit triggers by default.
			foreach (Collider c in Colliders())
				if (!c.isTrigger && c.Raycast(ray, out float d) && d <= maxDistance)
				{
					maxDistance = d;
					hit = true;
					hitInfo = new RaycastHit { collider = c, point = ray.GetPoint(d), distance = d };
				}
			return hit;
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius) =>
			Colliders().FindAll(c => Vector3.Distance(c.ClosestPoint(position), position) <= radius).ToArray();

		/// <summary>Rigidbodies fall and move; one that first touches another collider stops and gets OnCollisionEnter.</summary>
		internal static void Step(float dt)
		{
			foreach (Rigidbody body in Engine.Components<Rigidbody>())
			{
				if (body.touching) continue;
				body.velocity += gravity * dt;
				body.transform.position += body.velocity * dt;
				Collider own = body.GetComponent<Collider>();
				Collider other = own == null ? null : Colliders().Find(c => !c.isTrigger && c.gameObject != body.gameObject && own.Overlaps(c));
				if (other == null) continue;
				body.touching = true;
				body.velocity = Vector3.zero;
				Collision collision = new Collision { contacts = new[] { new ContactPoint { point = other.ClosestPoint(own.Center) } } };
				body.SendMessage("OnCollisionEnter", collision, SendMessageOptions.DontRequireReceiver);
			}
		}

		/// <summary>OnTriggerEnter to a trigger's object when another collider comes into it.</summary>
		internal static void Triggers()
		{
			List<Collider> all = Colliders();
			foreach (Collider trigger in all)
			{
				if (!trigger.isTrigger) continue;
				foreach (Collider other in all)
				{
					if (other.isTrigger || other.gameObject == trigger.gameObject) continue;
					// Only the trigger's object gets OnTriggerEnter, and no rigidbody is needed.
					// Unity also sends it to the other collider's object, requires a rigidbody on
					// one side, and sends OnTriggerExit, which never comes here.
					if (!trigger.Overlaps(other)) inside.Remove((trigger, other));
					else if (inside.Add((trigger, other)) && trigger.gameObject.activeInHierarchy)
						trigger.SendMessage("OnTriggerEnter", other, SendMessageOptions.DontRequireReceiver);
				}
			}
		}
	}
}
