// Stand-in for UnityEngine.Physics, Rigidbody, Collider, SphereCollider, BoxCollider, RaycastHit and ForceMode (Unity engine).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Only Force and Acceleration exist in this stub; Unity's ForceMode also has Impulse and
	/// VelocityChange.
	/// </summary>
	public enum ForceMode
	{
		Force = 0,
		Acceleration = 5
	}

	/// <summary>
	/// Carries only the collider here; Unity's RaycastHit also gives point, normal and distance.
	/// </summary>
	public struct RaycastHit
	{
		internal Collider m_Collider;

		public Collider collider { get { return m_Collider; } }
	}

	// Simple physics in the fixed step: bodies move by their velocity, colliders are boxes (their bounds).
	public static class Physics
	{
		private static readonly Vector3 DefaultGravity = new Vector3(0f, -9.81f, 0f);
		private static Vector3 m_Gravity = DefaultGravity;

		private static readonly List<Collider> colliders = new List<Collider>();
		private static readonly List<Rigidbody> bodies = new List<Rigidbody>();
		private static readonly List<Bounds> colliderBounds = new List<Bounds>();
		private static HashSet<long> touching = new HashSet<long>();
		private static HashSet<long> touchingNext = new HashSet<long>();
		private static readonly List<Collider> enterA = new List<Collider>();
		private static readonly List<Collider> enterB = new List<Collider>();

		public static Vector3 gravity
		{
			get { return m_Gravity; }
			set { m_Gravity = value; }
		}

		// Colliders whose bounds touch the sphere.
		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			List<Collider> all = new List<Collider>();
			CollectActive(all, null);
			List<Collider> found = new List<Collider>();
			float r2 = radius * radius;
			for (int i = 0; i < all.Count; i++)
			{
				Bounds b = all[i].bounds;
				Vector3 lo = b.min, hi = b.max;
				float dx = Math.Max(Math.Max(lo.x - position.x, 0f), position.x - hi.x);
				float dy = Math.Max(Math.Max(lo.y - position.y, 0f), position.y - hi.y);
				float dz = Math.Max(Math.Max(lo.z - position.z, 0f), position.z - hi.z);
				if (dx * dx + dy * dy + dz * dz <= r2)
				{
					found.Add(all[i]);
				}
			}
			return found.ToArray();
		}

		// The nearest collider whose bounds the ray enters within distance.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			List<Collider> all = new List<Collider>();
			CollectActive(all, null);
			hitInfo = new RaycastHit();
			bool hit = false;
			float best = float.PositiveInfinity;
			for (int i = 0; i < all.Count; i++)
			{
				float d;
				if (all[i].bounds.IntersectRay(ray, out d) && d <= distance && d < best)
				{
					best = d;
					hit = true;
					hitInfo.m_Collider = all[i];
				}
			}
			return hit;
		}

		// One fixed step: moves the bodies, then sends OnTriggerEnter for trigger pairs that start to overlap.
		internal static void Step(float dt)
		{
			// There is no collision response and no OnTriggerStay, OnTriggerExit or OnCollision
			// messages here, unlike Unity, so solid bodies pass through one another.
			CollectActive(colliders, bodies);
			for (int i = 0; i < bodies.Count; i++)
			{
				bodies[i].Integrate(dt);
			}
			FindTriggerEnters();
			colliders.Clear();
			bodies.Clear();
			for (int i = 0; i < enterA.Count; i++)
			{
				Collider a = enterA[i], b = enterB[i];
				if (a.IsLive() && b.IsLive())
				{
					SendTrigger(a, b);
				}
				if (a.IsLive() && b.IsLive())
				{
					SendTrigger(b, a);
				}
			}
			enterA.Clear();
			enterB.Clear();
		}

		private static void FindTriggerEnters()
		{
			colliderBounds.Clear();
			for (int i = 0; i < colliders.Count; i++)
			{
				colliderBounds.Add(colliders[i].bounds);
			}
			touchingNext.Clear();
			for (int i = 0; i < colliders.Count; i++)
			{
				Collider a = colliders[i];
				Rigidbody bodyA = a.AttachedBody();
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider b = colliders[j];
					if (!a.m_IsTrigger && !b.m_IsTrigger)
					{
						continue;
					}
					Rigidbody bodyB = b.AttachedBody();
					if ((object)bodyA == null && (object)bodyB == null)
					{
						continue;
					}
					if ((object)a.m_GameObject == (object)b.m_GameObject || ((object)bodyA != null && (object)bodyA == (object)bodyB))
					{
						continue;
					}
					if (!colliderBounds[i].Intersects(colliderBounds[j]))
					{
						continue;
					}
					long key = a.instanceId < b.instanceId ? ((long)a.instanceId << 32) | (uint)b.instanceId : ((long)b.instanceId << 32) | (uint)a.instanceId;
					touchingNext.Add(key);
					if (!touching.Contains(key))
					{
						enterA.Add(a);
						enterB.Add(b);
					}
				}
			}
			HashSet<long> t = touching;
			touching = touchingNext;
			touchingNext = t;
		}

		// To the collider's object and, when its rigidbody sits on a parent, to that object too.
		private static void SendTrigger(Collider self, Collider other)
		{
			GameObject go = self.m_GameObject;
			Scene.SendTriggerEnter(go, other);
			Rigidbody body = self.AttachedBody();
			if ((object)body != null && (object)body.m_GameObject != (object)go && self.IsLive() && other.IsLive())
			{
				Scene.SendTriggerEnter(body.m_GameObject, other);
			}
		}

		// Enabled colliders and rigidbodies on scene objects active in the hierarchy.
		private static void CollectActive(List<Collider> outColliders, List<Rigidbody> outBodies)
		{
			outColliders.Clear();
			if (outBodies != null)
			{
				outBodies.Clear();
			}
			Scene.Walk(true, go =>
			{
				List<Component> comps = go.components;
				for (int i = 1; i < comps.Count; i++)
				{
					Component c = comps[i];
					Collider col = c as Collider;
					if ((object)col != null)
					{
						outColliders.Add(col);
						continue;
					}
					Rigidbody body = c as Rigidbody;
					if ((object)body != null && outBodies != null)
					{
						outBodies.Add(body);
					}
				}
				return false;
			});
		}

		internal static void Reset()
		{
			m_Gravity = DefaultGravity;
			touching.Clear();
			touchingNext.Clear();
			colliders.Clear();
			bodies.Clear();
		}
	}

	// Mass 1, no drag; angular speed capped at Unity's default 7 rad/s.
	public class Rigidbody : Component
	{
		/// <summary>
		/// Fixed in this stub; Unity exposes maxAngularVelocity as a property that can be changed
		/// per body.
		/// </summary>
		internal const float MaxAngularVelocity = 7f;

		private Vector3 m_Velocity;
		private Vector3 m_AngularVelocity;
		private bool m_IsKinematic;
		private bool m_UseGravity = true;

		public Vector3 velocity
		{
			get { return m_Velocity; }
			set { m_Velocity = value; }
		}

		// Radians per second, world axes.
		public Vector3 angularVelocity
		{
			get { return m_AngularVelocity; }
			set { m_AngularVelocity = value; }
		}

		public bool isKinematic
		{
			get { return m_IsKinematic; }
			set { m_IsKinematic = value; }
		}

		public bool useGravity
		{
			get { return m_UseGravity; }
			set { m_UseGravity = value; }
		}

		public void AddTorque(float x, float y, float z, ForceMode mode)
		{
			if (m_IsKinematic)
			{
				return;
			}
			// Force and Acceleration alike (mass 1): the torque times the fixed step.
			m_AngularVelocity = m_AngularVelocity + new Vector3(x, y, z) * Time.fixedDeltaTime;
		}

		// Like Unity's default ForceMode.Force: velocity gains force * falloff * fixedDeltaTime, away from the
		// explosion (moved down by upwardsModifier); falloff is 1 at the centre and 0 at the radius.
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier)
		{
			if (m_IsKinematic)
			{
				return;
			}
			Vector3 bodyPos = transform.position;
			float dist = Vector3.Distance(bodyPos, explosionPosition);
			if (explosionRadius > 0f && dist > explosionRadius)
			{
				return;
			}
			float falloff = explosionRadius > 0f ? 1f - dist / explosionRadius : 1f;
			Vector3 from = explosionPosition - new Vector3(0f, upwardsModifier, 0f);
			Vector3 dir = bodyPos - from;
			dir = dir.sqrMagnitude > 0f ? dir.normalized : Vector3.up;
			m_Velocity = m_Velocity + dir * (explosionForce * falloff * Time.fixedDeltaTime);
		}

		/// <summary>
		/// Sets the transform at once in this stub; Unity applies MovePosition during the next
		/// physics step.
		/// </summary>
		public void MovePosition(Vector3 position)
		{
			transform.position = position;
		}

		internal void Integrate(float dt)
		{
			if (m_IsKinematic)
			{
				return;
			}
			if (m_UseGravity)
			{
				m_Velocity = m_Velocity + Physics.gravity * dt;
			}
			Transform t = transform;
			if (m_Velocity.x != 0f || m_Velocity.y != 0f || m_Velocity.z != 0f)
			{
				t.position = t.position + m_Velocity * dt;
			}
			float speed = m_AngularVelocity.magnitude;
			if (speed > MaxAngularVelocity)
			{
				m_AngularVelocity = m_AngularVelocity * (MaxAngularVelocity / speed);
				speed = MaxAngularVelocity;
			}
			if (speed > 0f)
			{
				Quaternion turn = Quaternion.AngleAxis(speed * dt * Mathf.Rad2Deg, m_AngularVelocity / speed);
				t.rotation = turn * t.rotation;
			}
		}

		internal override void CopyEngineState(Component source)
		{
			Rigidbody src = (Rigidbody)source;
			m_IsKinematic = src.m_IsKinematic;
			m_UseGravity = src.m_UseGravity;
		}
	}

	// Bounds: the local size (box size or sphere diameter) times the lossy scale, centred on the world position.
	public class Collider : Component
	{
		internal bool m_IsTrigger;

		public bool isTrigger
		{
			get { return m_IsTrigger; }
			set { m_IsTrigger = value; }
		}

		/// <summary>
		/// Rotation is ignored here, whereas Unity's bounds are a world box that encloses the
		/// rotated shape.
		/// </summary>
		public Bounds bounds
		{
			get { return WorldBounds(transform, this); }
		}

		// The shape's world size for the lossy scale (a unit box when shape is null), centred on the world position.
		internal static Bounds WorldBounds(Transform t, Collider shape)
		{
			Vector3 s = t.lossyScale;
			Vector3 absScale = new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
			return new Bounds(t.position, (object)shape != null ? shape.WorldSize(absScale) : absScale);
		}

		internal virtual Vector3 WorldSize(Vector3 absScale)
		{
			return absScale;
		}

		// The rigidbody on its object or the nearest parent.
		internal Rigidbody AttachedBody()
		{
			for (Transform t = m_GameObject.transform; (object)t != null; t = t.m_Parent)
			{
				Rigidbody body = t.m_GameObject.GetComponent<Rigidbody>();
				if ((object)body != null)
				{
					return body;
				}
			}
			return null;
		}

		internal bool IsLive()
		{
			return !destroyed && m_GameObject.inScene && m_GameObject.activeCached && !m_GameObject.destroyed;
		}

		internal override void CopyEngineState(Component source)
		{
			m_IsTrigger = ((Collider)source).m_IsTrigger;
		}
	}

	/// <summary>
	/// No center offset exists in this stub; in Unity, SphereCollider and BoxCollider also shift
	/// their shape by a center property.
	/// </summary>
	public class SphereCollider : Collider
	{
		private float m_Radius = 0.5f;

		public float radius
		{
			get { return m_Radius; }
			set { m_Radius = value; }
		}

		// Scaled by the largest scale axis, like Unity.
		internal override Vector3 WorldSize(Vector3 absScale)
		{
			float d = 2f * m_Radius * Math.Max(absScale.x, Math.Max(absScale.y, absScale.z));
			return new Vector3(d, d, d);
		}

		internal override void CopyEngineState(Component source)
		{
			base.CopyEngineState(source);
			m_Radius = ((SphereCollider)source).m_Radius;
		}
	}

	public class BoxCollider : Collider
	{
		private Vector3 m_Size = Vector3.one;

		public Vector3 size
		{
			get { return m_Size; }
			set { m_Size = value; }
		}

		internal override Vector3 WorldSize(Vector3 absScale)
		{
			return Vector3.Scale(m_Size, absScale);
		}

		internal override void CopyEngineState(Component source)
		{
			base.CopyEngineState(source);
			m_Size = ((BoxCollider)source).m_Size;
		}
	}
}
