// Stand-in for the engine's services (UnityEngine): time, levels, saved preferences, resources,
// coroutine yields and the plain box physics that ../shared/engine.md describes.
using System;
using System.Collections.Generic;
using System.Linq;
using StandIn;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1, deltaTime, fixedDeltaTime = 0.02f, maximumDeltaTime = 1 / 3f;
		public static float time, timeSinceLevelLoad;
	}

	public static class Screen
	{
		public static int width = 480, height = 320;
	}

	public static class Application
	{
		public static int loadedLevel => Host.loadedLevel;
		public static void LoadLevel(string name) => Host.Load(name, false, 0);
		public static void LoadLevel(int index) => Host.Load(Host.NameOf(index), false, 0);
		public static AsyncOperation LoadLevelAsync(string name) => Host.Load(name, false, 1);
		public static AsyncOperation LoadLevelAdditiveAsync(string name) => Host.Load(name, true, 1);
		/// <summary>
		/// Only raises a flag for the host to read, unlike Unity, which closes the player.
		/// </summary>
		public static void Quit() { Host.QuitAsked = true; }
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live in memory only for the run, unlike Unity, which saves them to disk between
		/// runs.
		/// </summary>
		internal static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>();
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static int GetInt(string key) => values.TryGetValue(key, out var v) && v is int i ? i : 0;
		public static float GetFloat(string key) => values.TryGetValue(key, out var v) && v is float f ? f : 0;
		public static bool HasKey(string key) => values.ContainsKey(key);
		public static void DeleteAll() { values.Clear(); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		/// <summary>
		/// The ray is only recorded for the host and its color is ignored, while Unity draws it as
		/// a line in the Scene view.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { Host.Rays.Add(new Ray(start, dir)); }
	}

	public static class Resources
	{
		// No art ships: each path gives a blank texture that carries the path as its name.
		public static Object Load(string path, Type type) => new Texture2D { name = path };
	}

	public class YieldInstruction { }
	public class Coroutine : YieldInstruction { }
	public class WaitForEndOfFrame : YieldInstruction { }
	public class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public class AsyncOperation : YieldInstruction
	{
		internal int doneFrame;
		public bool isDone => Host.frameCount >= doneFrame;
	}

	public static class Physics
	{
		static IEnumerable<Collider> Colliders() => Host.Live().Where(go => go.activeSelf).SelectMany(go => go.components.OfType<Collider>());

		public static bool CheckSphere(Vector3 p, float radius) => Colliders().Any(c =>
		{
			Vector3 lo = c.Min, hi = c.Max;
			var d = new Vector3(p.x - Mathf.Clamp(p.x, lo.x, hi.x), p.y - Mathf.Clamp(p.y, lo.y, hi.y), p.z - Mathf.Clamp(p.z, lo.z, hi.z));
			return d.sqrMagnitude <= radius * radius;
		});

		// A ray starting inside a box does not hit that box.
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance)
		{
			hit = new RaycastHit { distance = float.MaxValue };
			foreach (var c in Colliders())
			{
				float near = float.MinValue, far = float.MaxValue;
				Vector3 lo = c.Min, hi = c.Max;
				float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
				float[] a = { lo.x, lo.y, lo.z }, b = { hi.x, hi.y, hi.z };
				for (int i = 0; i < 3; i++)
				{
					if (Math.Abs(d[i]) < 1e-9f) { if (o[i] < a[i] || o[i] > b[i]) far = -1; continue; }
					float t1 = (a[i] - o[i]) / d[i], t2 = (b[i] - o[i]) / d[i];
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (near > 0 && near <= far && near <= distance && near < hit.distance)
					hit = new RaycastHit { distance = near, point = ray.origin + ray.direction * near, collider = c };
			}
			return hit.collider != null;
		}

		internal static bool Overlap(Collider a, Collider b)
		{
			Vector3 al = a.Min, ah = a.Max, bl = b.Min, bh = b.Max;
			return al.x < bh.x && bl.x < ah.x && al.y < bh.y && bl.y < ah.y && al.z < bh.z && bl.z < ah.z;
		}

		// One fixed step: bodies move by their velocity, and each new overlap of a body's box with
		// another collider is reported to both objects.
		internal static void Step(HashSet<(Collider, Collider)> touching)
		{
			var bodies = Host.Live().Where(go => go.activeSelf).Select(go => go.GetComponent<Rigidbody>()).Where(r => r != null).ToList();
			// Bodies move by velocity alone, with no gravity and no push apart on contact, unlike
			// Unity's physics, so overlapping boxes pass through each other.
			foreach (var r in bodies.Where(r => r.Moves)) r.transform.position += r.velocity * Time.fixedDeltaTime;
			var all = Colliders().ToList();
			var now = new HashSet<(Collider, Collider)>();
			foreach (var body in bodies)
			{
				var own = body.GetComponent<Collider>();
				if (own == null) continue;
				foreach (var other in all)
				{
					if (other.gameObject == body.gameObject || !Overlap(own, other)) continue;
					if (now.Contains((other, own))) continue;
					now.Add((own, other));
					// Only enter messages are sent; the stay and exit messages that Unity also
					// sends never come.
					if (touching.Contains((own, other)) || touching.Contains((other, own))) continue;
					if (own.isTrigger || other.isTrigger)
					{
						Host.Send(body.gameObject, "OnTriggerEnter", other);
						Host.Send(other.gameObject, "OnTriggerEnter", own);
						continue;
					}
					var otherBody = other.GetComponent<Rigidbody>();
					var relative = body.velocity - (otherBody != null ? otherBody.velocity : Vector3.zero);
					Host.Send(body.gameObject, "OnCollisionEnter", new Collision { relativeVelocity = relative, gameObject = other.gameObject, collider = other });
					Host.Send(other.gameObject, "OnCollisionEnter", new Collision { relativeVelocity = relative, gameObject = body.gameObject, collider = own });
				}
			}
			touching.Clear();
			touching.UnionWith(now);
		}
	}
}
