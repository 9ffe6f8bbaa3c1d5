// Stand-in for UnityEngine's physics: rigidbodies under gravity, axis-aligned box colliders, contact and trigger messages, raycasts.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Moves non-kinematic rigidbodies under gravity, pushes them out of box colliders and sends
	/// enter and exit messages, with the simplifications against Unity noted below.
	/// </summary>
	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1f;
		public bool isKinematic, useGravity = true;
		public void AddForce(Vector3 f) { AddForce(f, ForceMode.Force); }
		public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z)); }
		/// <summary>
		/// Velocity changes at once here; Unity queues forces and applies them at the next physics
		/// step, so velocity read straight after the call differs.
		/// </summary>
		public void AddForce(Vector3 f, ForceMode mode)
		{
			if (isKinematic) return;
			switch (mode)
			{
				case ForceMode.Force: velocity += f / mass * Time.fixedDeltaTime; break;
				case ForceMode.Acceleration: velocity += f * Time.fixedDeltaTime; break;
				case ForceMode.Impulse: velocity += f / mass; break;
				default: velocity += f; break;
			}
		}
	}

	public class Collider : Component
	{
		public bool enabled = true, isTrigger;
		public Rigidbody attachedRigidbody
		{
			get { for (var t = transform; t != null; t = t.parent) { var r = t.GetComponent<Rigidbody>(); if (r != null) return r; } return null; }
		}
		internal virtual Vector3 Center { get { return transform.position; } }
		internal virtual Vector3 Half { get { return Vector3.zero; } }
		internal bool Live { get { return enabled && !destroyed && gameObject.activeInHierarchy; } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;
		internal override Vector3 Center { get { return transform.TransformPoint(center); } }
		internal override Vector3 Half
		{
			// Scale is applied but the transform's rotation is ignored, so the box stays
			// axis-aligned, unlike Unity's BoxCollider, which rotates with its object.
			get { var s = Vector3.Scale(size, transform.lossyScale); return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)) / 2; }
		}
	}

	public class Collision
	{
		public Collider collider;
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
		public Rigidbody rigidbody { get { return collider.attachedRigidbody; } }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
		public Transform transform { get { return collider.transform; } }
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		static HashSet<Tuple<Collider, Collider>> contacts = new HashSet<Tuple<Collider, Collider>>();
		static HashSet<Tuple<Collider, Collider>> triggers = new HashSet<Tuple<Collider, Collider>>();

		static bool Overlap(Collider a, Collider b, out Vector3 push)
		{
			Vector3 d = a.Center - b.Center, ha = a.Half, hb = b.Half;
			push = Vector3.zero;
			float best = float.MaxValue;
			for (int i = 0; i < 2; i++)
			{
				float pen = ha[i] + hb[i] - Math.Abs(d[i]);
				if (pen <= 0) return false;
				if (pen < best) { best = pen; push = Vector3.zero; push[i] = d[i] >= 0 ? pen : -pen; }
			}
			float penZ = ha.z + hb.z - Math.Abs(d.z);
			return penZ > 0 || (ha.z == 0 && hb.z == 0);
		}

		/// <summary>
		/// One fixed step: resolve dynamic bodies against solid colliders where they stand (a body made dynamic while touching),
		/// integrate them, resolve again, send contact and trigger messages.
		/// </summary>
		internal static void Step(float dt)
		{
			var colliders = Engine.Live().SelectMany(g => g.GetComponents<Collider>()).Where(c => c.Live).ToList();
			var newContacts = new HashSet<Tuple<Collider, Collider>>();
			foreach (var body in Engine.Live().Select(g => g.GetComponent<Rigidbody>()).Where(r => r != null && !r.isKinematic).ToList())
			{
				Resolve(body, colliders, newContacts);
				if (body.useGravity) body.velocity += gravity * dt;
				body.transform.position += body.velocity * dt;
				Resolve(body, colliders, newContacts);
			}
			foreach (var gone in contacts.Where(k => !newContacts.Contains(k)).ToList())
			{
				if (gone.Item1.destroyed || gone.Item2.destroyed) continue;
				Engine.SendToObject(gone.Item1.attachedRigidbody.gameObject, "OnCollisionExit", new Collision { collider = gone.Item2 });
				Engine.SendToObject(gone.Item2.gameObject, "OnCollisionExit", new Collision { collider = gone.Item1 });
			}
			contacts = newContacts;

			var newTriggers = new HashSet<Tuple<Collider, Collider>>();
			foreach (var trig in colliders.Where(c => c.isTrigger))
				foreach (var other in colliders)
				{
					if (other == trig || (trig.attachedRigidbody == null && other.attachedRigidbody == null)) continue;
					if (other.attachedRigidbody != null && other.attachedRigidbody == trig.attachedRigidbody) continue;
					if (other.isTrigger && other.GetInstanceID() < trig.GetInstanceID()) continue;
					Vector3 push;
					if (!Overlap(trig, other, out push)) continue;
					var key = Tuple.Create(trig, other);
					newTriggers.Add(key);
					if (!triggers.Contains(key))
					{
						Engine.SendToObject(trig.gameObject, "OnTriggerEnter", other);
						Engine.SendToObject(other.gameObject, "OnTriggerEnter", trig);
					}
				}
			foreach (var gone in triggers.Where(k => !newTriggers.Contains(k)).ToList())
			{
				if (gone.Item1.destroyed || gone.Item2.destroyed) continue;
				Engine.SendToObject(gone.Item1.gameObject, "OnTriggerExit", gone.Item2);
				Engine.SendToObject(gone.Item2.gameObject, "OnTriggerExit", gone.Item1);
			}
			triggers = newTriggers;
		}

		static void Resolve(Rigidbody body, List<Collider> colliders, HashSet<Tuple<Collider, Collider>> newContacts)
		{
			foreach (var own in colliders.Where(c => !c.isTrigger && c.attachedRigidbody == body))
				foreach (var other in colliders)
				{
					if (other.isTrigger || other.attachedRigidbody == body) continue;
					var otherBody = other.attachedRigidbody;
					// Another non-kinematic body is skipped, so two dynamic bodies pass through
					// each other here, where Unity makes them collide.
					if (otherBody != null && !otherBody.isKinematic) continue;
					Vector3 push;
					if (!Overlap(own, other, out push)) continue;
					body.transform.position += push;
					var n = push.normalized;
					float into = Vector3.Dot(body.velocity, n);
					if (into < 0)
					{
						body.velocity -= n * into;
						// Friction as the engine's default material gives: the tangential speed loses 0.6 of the normal change.
						var tangent = body.velocity - n * Vector3.Dot(body.velocity, n);
						float t = tangent.magnitude, cut = Math.Min(t, -into * 0.6f);
						if (t > 0) body.velocity -= tangent / t * cut;
					}
					var key = Tuple.Create(own, other);
					if (newContacts.Add(key) && !contacts.Contains(key))
					{
						Engine.SendToObject(body.gameObject, "OnCollisionEnter", new Collision { collider = other });
						Engine.SendToObject(other.gameObject, "OnCollisionEnter", new Collision { collider = own });
					}
				}
		}

		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			hit = new RaycastHit();
			float bestT = float.MaxValue;
			foreach (var c in Engine.Live().SelectMany(g => g.GetComponents<Collider>()).Where(c => c.Live))
			{
				// An origin inside a box gives a hit at distance 0 here, whereas Unity's raycast
				// ignores colliders that contain its origin.
				Vector3 min = c.Center - c.Half, max = c.Center + c.Half;
				float t0 = 0, t1 = float.MaxValue;
				bool miss = false;
				for (int i = 0; i < 3 && !miss; i++)
				{
					if (Math.Abs(ray.direction[i]) < 1e-6f) { miss = ray.origin[i] <= min[i] || ray.origin[i] >= max[i]; continue; }
					float a = (min[i] - ray.origin[i]) / ray.direction[i], b = (max[i] - ray.origin[i]) / ray.direction[i];
					t0 = Math.Max(t0, Math.Min(a, b)); t1 = Math.Min(t1, Math.Max(a, b));
					miss = t0 > t1;
				}
				if (!miss && t0 < bestT) { bestT = t0; hit = new RaycastHit { collider = c, distance = t0, point = ray.GetPoint(t0) }; }
			}
			return hit.collider != null;
		}
	}
}
