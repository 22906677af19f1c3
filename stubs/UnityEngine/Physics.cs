// Stand-in for Unity 3's UnityEngine: Physics - a plain step over axis-aligned boxes, no physics engine.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Physics
	{
		public static Vector3 gravity = DefaultGravity;
		internal static Vector3 DefaultGravity { get { return new Vector3(0, -9.81f, 0); } }
		// Boxes this close count as touching (so a body resting on a surface keeps its contact).
		const float Tolerance = 0.01f;

		static readonly HashSet<long> ignored = new HashSet<long>();
		static Dictionary<long, Contact> contacts = new Dictionary<long, Contact>();

		class Contact { public Collider a, b; public bool trigger; }
		class Body { public Collider col; public Rigidbody rb; public Vector3 min, max, prevMin, prevMax; }

		static long Key(Collider a, Collider b)
		{
			int i = a.id, j = b.id;
			return i < j ? ((long)i << 32) | (uint)j : ((long)j << 32) | (uint)i;
		}

		public static void IgnoreCollision(Collider collider1, Collider collider2) { IgnoreCollision(collider1, collider2, true); }
		public static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore)
		{
			if (collider1 == null || collider2 == null) return;
			if (ignore) ignored.Add(Key(collider1, collider2));
			else ignored.Remove(Key(collider1, collider2));
		}

		internal static void Reset()
		{
			gravity = DefaultGravity;
			ignored.Clear();
			contacts.Clear();
			lastBoxes.Clear();
		}

		static readonly Dictionary<Collider, Vector3[]> lastBoxes = new Dictionary<Collider, Vector3[]>();

		// One step: move the non-kinematic rigidbodies, then find the touching pairs, push solid contacts apart and send
		// OnTriggerEnter/Exit and OnCollisionEnter/Stay/Exit.
		internal static void Step(float dt)
		{
			var rbs = new List<Rigidbody>();
			var cols = new List<Collider>();
			foreach (GameObject go in Engine.objects.ToArray())
			{
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.components)
				{
					if (c.destroyed) continue;
					if (c is Rigidbody) rbs.Add((Rigidbody)c);
					else if (c is Collider && ((Collider)c).enabled) cols.Add((Collider)c);
				}
			}

			foreach (Rigidbody rb in rbs)
			{
				if (rb.isKinematic) continue;
				Vector3 v = rb.velocity;
				if (rb.useGravity) v += gravity * dt;
				ConstantForce cf = rb.GetComponent<ConstantForce>();
				if (cf != null && cf.enabled) v += cf.force * dt;
				rb.velocity = v;
				rb.transform.position += v * dt;
			}

			// Contacts of a body whose detection was turned off since the last step are gone: touching again is a new contact.
			foreach (long key in new List<long>(contacts.Keys))
				if (Dropped(contacts[key].a) || Dropped(contacts[key].b)) contacts.Remove(key);
			foreach (Rigidbody rb in rbs) rb.contactsDropped = false;

			var bodies = new List<Body>();
			foreach (Collider c in cols)
			{
				Rigidbody rb = c.attachedRigidbody;
				if (rb != null && !rb.detectCollisions) continue;
				var b = new Body { col = c, rb = rb };
				c.GetBox(out b.min, out b.max);
				Vector3[] last;
				if (lastBoxes.TryGetValue(c, out last)) { b.prevMin = last[0]; b.prevMax = last[1]; }
				else { b.prevMin = b.min; b.prevMax = b.max; }
				bodies.Add(b);
			}

			var touching = new Dictionary<long, Contact>();
			for (int i = 0; i < bodies.Count; i++)
				for (int j = i + 1; j < bodies.Count; j++)
				{
					Body a = bodies[i], b = bodies[j];
					if (a.rb == null && b.rb == null) continue;
					if (a.rb == b.rb) continue;
					long key = Key(a.col, b.col);
					if (ignored.Contains(key)) continue;
					bool trigger = a.col.isTrigger || b.col.isTrigger;
					Refresh(a); Refresh(b);
					float tol = trigger ? 0 : Tolerance;
					bool overlap = true;
					for (int k = 0; k < 3 && overlap; k++)
						overlap = trigger ? Get(a.min, k) < Get(b.max, k) && Get(b.min, k) < Get(a.max, k)
							: Get(a.min, k) <= Get(b.max, k) + tol && Get(b.min, k) <= Get(a.max, k) + tol;
					if (!overlap) continue;
					if (!trigger) Resolve(a, b);
					touching[key] = new Contact { a = a.col, b = b.col, trigger = trigger };
				}

			var valid = new HashSet<Collider>();
			foreach (Body b in bodies) valid.Add(b.col);
			var events = new List<KeyValuePair<string, Contact>>();
			foreach (KeyValuePair<long, Contact> p in touching)
			{
				bool was = contacts.ContainsKey(p.Key);
				if (p.Value.trigger) { if (!was) events.Add(new KeyValuePair<string, Contact>("OnTriggerEnter", p.Value)); }
				else events.Add(new KeyValuePair<string, Contact>(was ? "OnCollisionStay" : "OnCollisionEnter", p.Value));
			}
			foreach (KeyValuePair<long, Contact> p in contacts)
			{
				if (touching.ContainsKey(p.Key)) continue;
				// Contacts of destroyed, deactivated, disabled or now ignored colliders are dropped without a message.
				if (!valid.Contains(p.Value.a) || !valid.Contains(p.Value.b) || ignored.Contains(p.Key)) continue;
				events.Add(new KeyValuePair<string, Contact>(p.Value.trigger ? "OnTriggerExit" : "OnCollisionExit", p.Value));
			}
			contacts = touching;

			lastBoxes.Clear();
			foreach (Body b in bodies)
			{
				Refresh(b);
				lastBoxes[b.col] = new Vector3[] { b.min, b.max };
			}

			foreach (KeyValuePair<string, Contact> e in events)
			{
				Notify(e.Key, e.Value.a, e.Value.b, e.Value.trigger);
				Notify(e.Key, e.Value.b, e.Value.a, e.Value.trigger);
			}
		}

		static bool Dropped(Collider c)
		{
			Rigidbody rb = c.attachedRigidbody;
			return rb != null && rb.contactsDropped;
		}

		static void Refresh(Body b)
		{
			if (b.rb != null) b.col.GetBox(out b.min, out b.max);
		}

		static float Get(Vector3 v, int k) { return k == 0 ? v.x : (k == 1 ? v.y : v.z); }
		static Vector3 Set(Vector3 v, int k, float f)
		{
			if (k == 0) v.x = f; else if (k == 1) v.y = f; else v.z = f;
			return v;
		}

		// Pushes the moving (non-kinematic) body out along one axis and stops its motion into the surface (no bounce).
		// Axis: the first of y, x, z on which the two boxes were apart (or just touching) at the end of the last step -
		// so a body landing on flush floor pieces is not caught on their seams - else the axis of least penetration.
		static void Resolve(Body a, Body b)
		{
			bool dynA = a.rb != null && !a.rb.isKinematic, dynB = b.rb != null && !b.rb.isKinematic;
			if (!dynA && !dynB) return;
			int axis = -1;
			Vector3 amin = a.prevMin, amax = a.prevMax, bmin = b.prevMin, bmax = b.prevMax;
			foreach (int k in new int[] { 1, 0, 2 })
			{
				float gap = System.Math.Max(Get(amin, k) - Get(bmax, k), Get(bmin, k) - Get(amax, k));
				if (gap >= -0.001f) { axis = k; break; }
			}
			if (axis < 0)
			{
				amin = a.min; amax = a.max; bmin = b.min; bmax = b.max;
				float best = float.MaxValue;
				for (int k = 0; k < 3; k++)
				{
					float p = System.Math.Min(Get(a.max, k) - Get(b.min, k), Get(b.max, k) - Get(a.min, k));
					if (p < best) { best = p; axis = k; }
				}
			}
			// dir: +1 when a goes up the axis (a is, or was, on the high side).
			float dir = Get(amin, axis) + Get(amax, axis) >= Get(bmin, axis) + Get(bmax, axis) ? 1 : -1;
			float pen = dir > 0 ? Get(b.max, axis) - Get(a.min, axis) : Get(a.max, axis) - Get(b.min, axis);
			if (pen <= 0) return;
			float shareA = dynA && dynB ? 0.5f : (dynA ? 1 : 0);
			if (shareA > 0) Push(a.rb, axis, dir * pen * shareA, dir);
			if (shareA < 1) Push(b.rb, axis, -dir * pen * (1 - shareA), -dir);
			Refresh(a); Refresh(b);
		}

		static void Push(Rigidbody rb, int axis, float amount, float dir)
		{
			Transform t = rb.transform;
			t.position = Set(t.position, axis, Get(t.position, axis) + amount);
			float v = Get(rb.velocity, axis);
			if (v * dir < 0) rb.velocity = Set(rb.velocity, axis, 0);
		}

		// To the collider's object and, when the collider sits on a child of its rigidbody's object, to that object too.
		static void Notify(string message, Collider self, Collider other, bool trigger)
		{
			if (self.destroyed || other.destroyed) return;
			Rigidbody rb = self.attachedRigidbody;
			object arg = trigger ? (object)other : new Collision { gameObject = other.gameObject };
			if (self.gameObject.activeInHierarchy) Messages.Send(self.gameObject, message, arg, true);
			if (rb != null && rb.gameObject != self.gameObject && rb.gameObject.activeInHierarchy)
				Messages.Send(rb.gameObject, message, arg, true);
		}
	}
}
