// Stand-in for the Unity engine's 2D physics: written for this build, not Unity's code.
// Raycasts hit-test box and circle colliders, the nearest first and, at the same distance, the one
// nearest the camera (the least z); nothing is simulated, and collisions and triggers
// reach scripts only when a host or test sends them (Engine.Touch).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Physics2D
	{
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
		{
			// Mask -1 includes the Ignore Raycast layer, while Unity's default mask leaves it out.
			return Raycast(origin, direction, float.PositiveInfinity, -1);
		}

		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance)
		{
			return Raycast(origin, direction, distance, -1);
		}

		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			RaycastHit2D[] hits = RaycastAll(origin, direction, distance, layerMask);
			return hits.Length > 0 ? hits[0] : new RaycastHit2D();
		}

		public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance)
		{
			return RaycastAll(origin, direction, distance, -1);
		}

		public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			List<RaycastHit2D> hits = new List<RaycastHit2D>();
			Vector2 dir = direction.sqrMagnitude > 0f ? direction.normalized : Vector2.zero;
			foreach (Object o in Engine.FindAll(typeof(Collider2D)))
			{
				Collider2D c = (Collider2D)o;
				if (!c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0)
					continue;
				float t;
				if (c.Cast(origin, dir, distance, out t))
					hits.Add(new RaycastHit2D { collider = c, distance = t });
			}
			hits.Sort((a, b) => a.distance != b.distance ? a.distance.CompareTo(b.distance) : a.collider.transform.position.z.CompareTo(b.collider.transform.position.z));
			return hits.ToArray();
		}
	}

	public struct RaycastHit2D
	{
		public Collider2D collider { get; set; }
		public float distance { get; set; }

		public Transform transform
		{
			get { return collider != null ? collider.transform : null; }
		}

		public static implicit operator bool(RaycastHit2D hit)
		{
			return hit.collider != null;
		}
	}

	public abstract class Collider2D : Behaviour
	{
		public bool isTrigger;
		public Vector2 offset;

		internal Vector2 WorldCenter
		{
			get
			{
				Vector3 s = transform.lossyScale;
				Vector3 p = transform.position;
				return new Vector2(p.x + offset.x * s.x, p.y + offset.y * s.y);
			}
		}

		/// <summary>Distance along the ray where it first meets the collider; 0 when it starts inside.</summary>
		internal abstract bool Cast(Vector2 origin, Vector2 dir, float distance, out float t);
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;

		internal override bool Cast(Vector2 origin, Vector2 dir, float distance, out float t)
		{
			Vector3 s = transform.lossyScale;
			Vector2 c = WorldCenter;
			// Axis-aligned: the transform's rotation is ignored here, while in Unity the box turns
			// with it.
			float hx = Math.Abs(size.x * s.x) / 2f, hy = Math.Abs(size.y * s.y) / 2f;
			float tMin = 0f, tMax = float.PositiveInfinity;
			t = 0f;
			if (!Slab(origin.x, dir.x, c.x - hx, c.x + hx, ref tMin, ref tMax) || !Slab(origin.y, dir.y, c.y - hy, c.y + hy, ref tMin, ref tMax))
				return false;
			t = tMin;
			return t <= distance;
		}

		static bool Slab(float o, float d, float min, float max, ref float tMin, ref float tMax)
		{
			if (d == 0f)
				return o >= min && o <= max;
			float t1 = (min - o) / d, t2 = (max - o) / d;
			if (t1 > t2)
			{
				float tmp = t1;
				t1 = t2;
				t2 = tmp;
			}
			tMin = Math.Max(tMin, t1);
			tMax = Math.Min(tMax, t2);
			return tMin <= tMax;
		}
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;

		internal override bool Cast(Vector2 origin, Vector2 dir, float distance, out float t)
		{
			Vector3 s = transform.lossyScale;
			float r = radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
			Vector2 m = origin - WorldCenter;
			t = 0f;
			float c = Vector2.Dot(m, m) - r * r;
			if (c <= 0f)
				return true;
			float b = Vector2.Dot(m, dir);
			float disc = b * b - c;
			if (dir == Vector2.zero || b > 0f || disc < 0f)
				return false;
			t = -b - (float)Math.Sqrt(disc);
			return t <= distance;
		}
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float angularVelocity;
		public float gravityScale = 1f;
		public float mass = 1f;
		public bool fixedAngle;

		public void AddForce(Vector2 force)
		{
			AddForce(force, ForceMode2D.Force);
		}

		public void AddForce(Vector2 force, ForceMode2D mode)
		{
			velocity += mode == ForceMode2D.Impulse ? force / mass : force / mass * Time.fixedDeltaTime;
		}

		public void AddTorque(float torque)
		{
			angularVelocity += torque / mass * Time.fixedDeltaTime;
		}
	}

	public enum ForceMode2D
	{
		Force,
		Impulse
	}

	public class Collision2D
	{
		public Collision2D(Collider2D collider)
		{
			this.collider = collider;
		}

		public Collider2D collider { get; private set; }

		public GameObject gameObject
		{
			get { return collider.gameObject; }
		}

		/// <summary>One contact, at the point where the other collider's centre is.</summary>
		public ContactPoint2D[] contacts
		{
			get { return new[] { new ContactPoint2D { point = collider.WorldCenter } }; }
		}
	}

	public struct ContactPoint2D
	{
		public Vector2 point { get; set; }
		/// <summary>
		/// Always zero here; Unity reports the contact's surface normal.
		/// </summary>
		public Vector2 normal { get; }
	}

	public static class LayerMask
	{
		static readonly string[] s_Names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "StoreButtons" };

		public static int NameToLayer(string layerName)
		{
			return System.Array.IndexOf(s_Names, layerName);
		}
	}

	public class Joint2D : Behaviour
	{
	}

	public class AnchoredJoint2D : Joint2D
	{
		public Vector2 connectedAnchor;
	}

	public class SpringJoint2D : AnchoredJoint2D
	{
	}

	public class DistanceJoint2D : AnchoredJoint2D
	{
	}
}
