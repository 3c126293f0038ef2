// Stand-in for the Unity engine (not Unity itself): plain physics. Every collider is a box in its
// transform's space; rays, a character controller that stops on the ground, triggers between a moving
// body and other colliders, and rigidbodies that fall.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool isTrigger;
		public bool enabled = true;

		internal virtual Vector3 LocalCenter { get { return Vector3.zero; } }
		internal virtual Vector3 LocalSize { get { return Vector3.one; } }

		internal void GetBox(out Vector3 center, out Vector3[] axes, out Vector3 half)
		{
			Transform t = transform;
			Quaternion rotation = t.rotation;
			center = t.TransformPoint(LocalCenter);
			axes = new[] { rotation * Vector3.right, rotation * Vector3.up, rotation * Vector3.forward };
			Vector3 size = Vector3.Scale(LocalSize, t.lossyScale);
			half = new Vector3(Math.Abs(size.x), Math.Abs(size.y), Math.Abs(size.z)) * 0.5f;
		}

		internal bool Usable
		{
			get { return enabled && !_destroyed && gameObject.activeInHierarchy; }
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		internal override Vector3 LocalCenter { get { return center; } }
		internal override Vector3 LocalSize { get { return size; } }
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;
		public float height = 2f;

		internal override Vector3 LocalCenter { get { return center; } }
		/// <summary>
		/// The capsule is treated as a box of its width and height, with square ends and always
		/// standing along y; Unity's capsule has rounded ends and a direction setting.
		/// </summary>
		internal override Vector3 LocalSize { get { return new Vector3(radius * 2, Math.Max(height, radius * 2), radius * 2); } }
	}

	public class CharacterController : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;
		public float height = 2f;
		public float stepOffset = 0.3f;

		public bool isGrounded { get; private set; }
		public Vector3 velocity { get; private set; }

		float _drop;

		// Stretched up over the last move's drop, so that a fast fall still meets the triggers it
		// passed through.
		internal override Vector3 LocalCenter { get { return center + new Vector3(0, Math.Max(0, _drop) * 0.5f, 0); } }
		internal override Vector3 LocalSize { get { return new Vector3(radius * 2, Math.Max(height, radius * 2) + Math.Max(0, _drop), radius * 2); } }

		/// <summary>
		/// Moves by motion and stops on the ground under it when moving down onto it.
		/// </summary>
		public void Move(Vector3 motion)
		{
			Transform t = transform;
			Vector3 start = t.position;
			Vector3 target = start + motion;
			float footOffset = center.y - height * 0.5f;
			float oldFoot = start.y + footOffset;
			float newFoot = target.y + footOffset;
			isGrounded = false;
			RaycastHit hit;
			if(motion.y <= 0 && Physics.Raycast(new Vector3(target.x, oldFoot + stepOffset, target.z), Vector3.down, out hit, float.PositiveInfinity, false) && hit.point.y >= newFoot)
			{
				target.y += hit.point.y - newFoot;
				isGrounded = true;
			}
			t.position = target;
			_drop = start.y - target.y;
			velocity = Time.deltaTime > 0 ? (target - start) / Time.deltaTime : Vector3.zero;
		}
	}

	public class Rigidbody : Component
	{
		public bool useGravity = true;
		public bool isKinematic;
		public bool freezeRotation;
		public Vector3 velocity;
	}

	public class Collision
	{
		public Collider collider;
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;

		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	public struct LayerMask
	{
		/// <summary>The project's layer names, set by the game's start as the project settings would.</summary>
		public static string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };

		public int value;

		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }

		public static int NameToLayer(string layerName)
		{
			return Array.IndexOf(names, layerName);
		}
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		static HashSet<(Collider, Collider)> _touching = new HashSet<(Collider, Collider)>();

		/// <summary>
		/// Casts against colliders, triggers too, as Unity does by default; one that the ray starts
		/// inside is not hit.
		/// </summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity)
		{
			return Raycast(origin, direction, out hitInfo, maxDistance, true);
		}

		internal static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, bool hitTriggers)
		{
			hitInfo = new RaycastHit();
			float best = maxDistance;
			Vector3 dir = direction.normalized;
			foreach(Collider c in Engine.Active<Collider>())
			{
				// Layers play no part here, so a collider on the Ignore Raycast layer is hit;
				// Unity's default mask leaves that layer out.
				if(!c.Usable || (c.isTrigger && !hitTriggers)) continue;
				float distance;
				if(RayBox(c, origin, dir, out distance) && distance <= best)
				{
					best = distance;
					hitInfo = new RaycastHit { collider = c, distance = distance, point = origin + dir * distance };
				}
			}
			return hitInfo.collider != null;
		}

		static bool RayBox(Collider c, Vector3 origin, Vector3 dir, out float distance)
		{
			Vector3 center, half;
			Vector3[] axes;
			c.GetBox(out center, out axes, out half);
			float[] extents = { half.x, half.y, half.z };
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			distance = 0;
			for(int i = 0; i < 3; i++)
			{
				float offset = Vector3.Dot(origin - center, axes[i]);
				float speed = Vector3.Dot(dir, axes[i]);
				if(Math.Abs(speed) < 1e-6f)
				{
					if(Math.Abs(offset) > extents[i]) return false;
					continue;
				}
				float t1 = (-extents[i] - offset) / speed, t2 = (extents[i] - offset) / speed;
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			distance = near;
			return near <= far && near >= 0;
		}

		static bool Overlap(Collider a, Collider b)
		{
			Vector3 ca, cb, ha, hb;
			Vector3[] aa, ab;
			a.GetBox(out ca, out aa, out ha);
			b.GetBox(out cb, out ab, out hb);
			Vector3 d = cb - ca;
			if(d.magnitude > ha.magnitude + hb.magnitude) return false;
			var axes = new List<Vector3>(aa);
			axes.AddRange(ab);
			foreach(Vector3 u in aa)
			{
				foreach(Vector3 v in ab)
				{
					Vector3 cross = Vector3.Cross(u, v);
					if(cross.magnitude > 1e-4f) axes.Add(cross.normalized);
				}
			}
			foreach(Vector3 axis in axes)
			{
				float ra = Project(aa, ha, axis), rb = Project(ab, hb, axis);
				if(Math.Abs(Vector3.Dot(d, axis)) > ra + rb) return false;
			}
			return true;
		}

		static float Project(Vector3[] axes, Vector3 half, Vector3 axis)
		{
			return half.x * Math.Abs(Vector3.Dot(axes[0], axis)) + half.y * Math.Abs(Vector3.Dot(axes[1], axis)) + half.z * Math.Abs(Vector3.Dot(axes[2], axis));
		}

		/// <summary>
		/// What moves the collider: a character controller itself, or the rigidbody over it.
		/// </summary>
		static GameObject Body(Collider c)
		{
			if(c is CharacterController) return c.gameObject;
			for(Transform t = c.transform; t != null; t = t.parent)
			{
				if(t.GetComponent<Rigidbody>() != null) return t.gameObject;
			}
			return null;
		}

		/// <summary>
		/// One physics step: falling rigidbodies, then trigger enter and exit messages for both sides.
		/// </summary>
		internal static void Simulate(float deltaTime)
		{
			foreach(Rigidbody body in Engine.Active<Rigidbody>())
			{
				if(!body.useGravity || body.isKinematic) continue;
				// Bodies fall by gravity alone and collide with nothing, so a falling body passes
				// through the ground, and freezeRotation has no effect, unlike in Unity.
				body.velocity += gravity * deltaTime;
				body.transform.position += body.velocity * deltaTime;
			}

			var colliders = Engine.Active<Collider>().FindAll(c => c.Usable);
			var bodies = new Dictionary<Collider, GameObject>();
			foreach(Collider c in colliders) bodies[c] = Body(c);
			var now = new HashSet<(Collider, Collider)>();
			foreach(Collider mover in colliders)
			{
				GameObject body = bodies[mover];
				if(body == null) continue;
				foreach(Collider other in colliders)
				{
					// A pair in which neither collider is a trigger is skipped, so no OnCollision
					// messages are ever sent, unlike Unity, which sends them for solid contacts.
					if(other == mover || (!mover.isTrigger && !other.isTrigger) || bodies[other] == body) continue;
					if(bodies[other] != null && now.Contains((other, mover))) continue;
					if(Overlap(mover, other)) now.Add((mover, other));
				}
			}
			// Only enter and exit are sent; Unity also sends OnTriggerStay on each step while a
			// pair keeps touching.
			foreach(var pair in now)
			{
				if(!_touching.Contains(pair)) Send(pair, "OnTriggerEnter");
			}
			foreach(var pair in _touching)
			{
				if(!now.Contains(pair) && pair.Item1.Usable && pair.Item2.Usable) Send(pair, "OnTriggerExit");
			}
			_touching = now;
		}

		static void Send((Collider, Collider) pair, string message)
		{
			pair.Item1.gameObject.SendMessage(message, pair.Item2);
			pair.Item2.gameObject.SendMessage(message, pair.Item1);
		}

		internal static void Clear()
		{
			_touching.Clear();
		}
	}
}
