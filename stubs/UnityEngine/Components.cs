// Stand-in for the Unity components the scripts use, with the members they call: colliders and
// physics over spheres, the NavMeshAgent that walks its object, animation, audio, text, particles.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		/// <summary>
		/// A collider that is not a SphereCollider has radius zero here, so raycasts never hit it
		/// and it overlaps others only as a point.
		/// </summary>
		internal virtual float Radius { get { return 0; } }
		internal bool Live { get { return enabled && !destroyed && gameObject.activeInHierarchy; } }
	}

	/// <summary>Every collider here is a sphere at its transform.</summary>
	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		/// <summary>
		/// Only the object's own localScale counts here, and there is no center offset. Unity
		/// scales a sphere collider by the largest component of its world (lossy) scale, which
		/// includes the parents.
		/// </summary>
		internal override float Radius { get { Vector3 s = transform.localScale; return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); } }
	}

	public class Rigidbody : Component
	{
		public bool freezeRotation;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class Camera : Behaviour
	{
		public int cullingMask = -1;
	}

	public class NavMeshAgent : Behaviour
	{
		public float stoppingDistance;
		public float speed = 3.5f;
		bool hasDestination;
		Vector3 target;

		public Vector3 destination { set { target = value; hasDestination = true; } }

		/// <summary>Walks toward the destination until within stoppingDistance, facing the way it goes.</summary>
		internal void Move()
		{
			if (!hasDestination || !enabled || !gameObject.activeInHierarchy) return;
			Vector3 to = target - transform.position;
			float left = to.magnitude - stoppingDistance;
			if (left <= 0) return;
			Vector3 dir = to.normalized;
			// The agent goes in a straight line at full speed, with no path finding, acceleration
			// or turn rate. Unity's agent follows a path over the navigation mesh.
			transform.position += dir * Math.Min(left, speed * Time.deltaTime);
			Vector3 flat = new Vector3(dir.x, 0, dir.z);
			if (flat != Vector3.zero) transform.rotation = Quaternion.LookRotation(flat);
		}
	}

	public class AnimationClip : Object { }

	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
		public AnimationClip clip;

		public void AddClip(AnimationClip newClip, string newName)
		{
			newClip.name = newName;
			clips[newName] = newClip;
		}

		public AnimationClip GetClip(string clipName)
		{
			AnimationClip found;
			return clips.TryGetValue(clipName, out found) ? found : null;
		}

		public bool Play() { return clip != null; }
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, int> values = new Dictionary<string, int>();
		public void SetInteger(string key, int value) { values[key] = value; }
		public int GetInteger(string key) { int v; return values.TryGetValue(key, out v) ? v : 0; }
	}

	public class AudioSource : Behaviour
	{
		/// <summary>
		/// Both bodies are empty, so no sound is played or stopped.
		/// </summary>
		public void Play() { }
		public void Stop() { }
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class ParticleEmitter : Component
	{
		public bool emit = true;
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;

		/// <summary>The nearest ancestor-or-self with a Rigidbody, else the collider's own transform.</summary>
		public Transform transform
		{
			get
			{
				for (Transform t = collider.transform; t != null; t = t.parent)
					if (t.GetComponent<Rigidbody>() != null) return t;
				return collider.transform;
			}
		}
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		static readonly HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();

		internal static IEnumerable<Collider> Colliders()
		{
			foreach (GameObject go in Engine.objects.ToArray())
				foreach (Collider c in go.GetComponents<Collider>())
					if (c.Live) yield return c;
		}

		/// <summary>The nearest live collider the ray enters; one that holds the origin is not hit.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance)
		{
			hit = new RaycastHit { distance = float.MaxValue };
			Vector3 d = direction.normalized;
			foreach (Collider c in Colliders())
			{
				Vector3 oc = origin - c.transform.position;
				float r = c.Radius, b = Vector3.Dot(oc, d), q = Vector3.Dot(oc, oc) - r * r;
				if (q <= 0 || b > 0) continue;
				float disc = b * b - q;
				if (disc < 0) continue;
				float t = -b - (float)Math.Sqrt(disc);
				if (t <= distance && t < hit.distance) hit = new RaycastHit { collider = c, distance = t, point = origin + d * t };
			}
			return hit.collider != null;
		}

		/// <summary>Sends OnTriggerEnter to both objects when a trigger starts to overlap another collider.</summary>
		internal static void Contacts()
		{
			var live = new List<Collider>(Colliders());
			touching.RemoveWhere(p => !p.Item1.Live || !p.Item2.Live);
			foreach (Collider a in live.FindAll(c => c.isTrigger))
				foreach (Collider b in live)
				{
					// No Rigidbody is needed here, and OnTriggerStay and OnTriggerExit are never
					// sent. Unity sends trigger messages only when one of the pair has a
					// Rigidbody, and it sends those two messages as well.
					if (a == b || (b.isTrigger && b.GetHashCode() < a.GetHashCode())) continue;
					var pair = Tuple.Create(a, b);
					bool overlap = Vector3.Distance(a.transform.position, b.transform.position) < a.Radius + b.Radius;
					if (!overlap) { touching.Remove(pair); continue; }
					if (!touching.Add(pair)) continue;
					a.gameObject.SendMessage("OnTriggerEnter", b, SendMessageOptions.DontRequireReceiver);
					b.gameObject.SendMessage("OnTriggerEnter", a, SendMessageOptions.DontRequireReceiver);
				}
		}

		internal static void Clear() { touching.Clear(); }
	}
}
