// Stand-in for the engine's player loop: the one small host class that the example and the tests
// use to start a scene, feed it touches and clicks, step frames and read what the GUI drew.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace StandIn
{
	public class Drawn
	{
		public string Kind, Text;
		public Rect Rect;
		public float Alpha;
		public override string ToString() => $"{Kind} \"{(Text.Length > 70 ? Text.Substring(0, 70).Replace('\n', ' ') + "..." : Text)}\" {Rect}" + (Alpha < 1 ? $" alpha {Alpha:0.##}" : "");
	}

	public static class Host
	{
		public static string[] BuildOrder = new string[0];
		// Builds the named scene from code; returns false when no scene of that name is known.
		public static Func<string, bool> Scenes = name => false;
		public static readonly List<Drawn> Drawn = new List<Drawn>();
		public static readonly List<string> LevelsAsked = new List<string>(), Errors = new List<string>();
		public static readonly List<Ray> Rays = new List<Ray>();
		public static string LoadedScene;
		public static bool QuitAsked;
		public static DeviceOrientation Orientation;
		public static Vector3 Acceleration;
		public static System.Collections.Generic.IDictionary<string, object> Prefs => PlayerPrefs.values;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static int loadedLevel, frameCount;
		internal static List<Touch> touches = new List<Touch>();
		static List<Touch> queuedTouches = new List<Touch>();
		static Vector2? queuedClick;
		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<(Object target, float due)> doomed = new List<(Object, float)>();
		static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static (string name, bool additive, int due)? pending;
		static bool building;
		static float fixedTime;

		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public object wait;
			public float until;
			public int frame;
		}

		// Loads a scene in place of everything, as a level load does: time and its settings go on.
		public static void Start(string scene)
		{
			objects.Clear(); routines.Clear(); doomed.Clear(); touching.Clear(); Drawn.Clear();
			LevelsAsked.Clear(); Errors.Clear(); queuedTouches.Clear(); touches.Clear();
			queuedClick = null; pending = null; QuitAsked = false; fixedTime = 0;
			DoLoad(scene, false);
		}

		public static void Click(float x, float y) { queuedClick = new Vector2(x, y); }
		public static void Touch(int finger, Vector2 position, Vector2 delta, TouchPhase phase)
		{
			queuedTouches.Add(new Touch { fingerId = finger, position = position, deltaPosition = delta, phase = phase });
		}

		// Takes an object and its children out of the scene, to serve as a prefab for Instantiate.
		public static GameObject Prefab(GameObject go)
		{
			objects.Remove(go);
			foreach (var child in go.transform.children) Prefab(child.gameObject);
			return go;
		}

		public static void Step(int frames = 1)
		{
			for (int i = 0; i < frames; i++) Frame();
		}

		static void Frame()
		{
			frameCount++;
			// A touch lasts one frame: with no new Touch call the next frame has none. Unity
			// instead keeps reporting a finger that is still held down, as Stationary when it does
			// not move.
			touches = queuedTouches; queuedTouches = new List<Touch>();
			var click = queuedClick; queuedClick = null;
			Rays.Clear();
			// Every frame lasts 1/60 s times timeScale, capped, whatever real time has passed.
			// Unity's deltaTime follows the real time between frames.
			float dt = Math.Min(Time.timeScale / 60f, Math.Max(Time.maximumDeltaTime, Time.fixedDeltaTime));
			Time.time += dt; Time.timeSinceLevelLoad += dt;
			foreach (var b in Behaviours().Where(b => b.awoken && !b.started))
			{
				b.started = true;
				Invoke(b, "Main", null);
				Invoke(b, "Start", null);
			}
			fixedTime += dt;
			while (Time.fixedDeltaTime > 0 && fixedTime >= Time.fixedDeltaTime)
			{
				fixedTime -= Time.fixedDeltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				Broadcast("FixedUpdate");
				Physics.Step(touching);
			}
			Time.deltaTime = dt;
			Broadcast("Update");
			Resume(false);
			Drawn.Clear();
			// OnGUI runs once a frame and sees the click directly, while Unity calls it once for
			// each GUI event, such as layout, repaint and mouse down.
			GUI.click = click;
			Broadcast("OnGUI");
			GUI.click = null;
			Resume(true);
			foreach (var d in doomed.Where(d => d.due <= Time.time).ToList())
			{
				doomed.Remove(d);
				if (d.target is GameObject go) Remove(go);
				else if (d.target is Component c) { c.gameObject.components.Remove(c); c.destroyed = true; }
			}
			if (pending is var (name, additive, due) && due <= frameCount) { pending = null; DoLoad(name, additive); }
		}

		static IEnumerable<MonoBehaviour> Behaviours() =>
			Live().Where(go => go.activeSelf).SelectMany(go => go.components.OfType<MonoBehaviour>().ToList()).Where(b => b.enabled && !b.destroyed);

		static void Broadcast(string message)
		{
			foreach (var b in Behaviours())
			{
				if (!b.started || !b.enabled || !b.gameObject.activeSelf || b.gameObject.destroyed) continue;
				if (message == "OnGUI") GUI.Reset();
				Invoke(b, message, null);
			}
		}

		internal static void Send(GameObject go, string message, object arg)
		{
			foreach (var b in go.components.OfType<MonoBehaviour>().ToList()) Invoke(b, message, arg);
		}

		static void Invoke(MonoBehaviour b, string message, object arg)
		{
			var m = b.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				.FirstOrDefault(x => x.Name == message && x.GetParameters().Length == (arg == null ? 0 : 1)
					&& (arg == null || x.GetParameters()[0].ParameterType.IsInstanceOfType(arg)));
			if (m == null) return;
			try
			{
				// An exception from a message is recorded in Errors and the frame goes on, whereas
				// Unity writes it to the console.
				if (m.Invoke(b, arg == null ? null : new[] { arg }) is IEnumerator e) b.StartCoroutine(e);
			}
			catch (TargetInvocationException ex) { Report(b, message, ex.InnerException); }
		}

		static void Report(MonoBehaviour b, string message, Exception ex)
		{
			Errors.Add($"{b.GetType().Name}.{message}: {ex.GetType().Name}: {ex.Message}");
		}

		internal static void Run(Routine r)
		{
			try
			{
				if (!r.body.MoveNext()) return;
			}
			catch (Exception ex) { Report(r.owner, "coroutine", ex); return; }
			r.wait = r.body.Current;
			r.frame = frameCount;
			if (r.wait is WaitForSeconds w) r.until = Time.time + w.seconds;
			routines.Add(r);
		}

		static void Resume(bool endOfFrame)
		{
			foreach (var r in routines.ToList())
			{
				if (!r.owner || !r.owner.gameObject || !r.owner.gameObject.activeSelf) { routines.Remove(r); continue; }
				bool ready = r.wait switch
				{
					WaitForEndOfFrame _ => endOfFrame,
					WaitForSeconds _ => !endOfFrame && Time.time >= r.until,
					AsyncOperation op => !endOfFrame && op.isDone,
					_ => !endOfFrame && frameCount > r.frame,
				};
				if (!ready) continue;
				routines.Remove(r);
				Run(r);
			}
		}

		internal static GameObject[] Live() => objects.ToArray();

		// Awake runs once on each behaviour of an active object, after a scene or a copy is built.
		internal static void Awaken()
		{
			if (building) return;
			foreach (var b in Live().Where(go => go.activeSelf).SelectMany(go => go.components.OfType<MonoBehaviour>().ToList()).Where(b => !b.awoken))
			{
				b.awoken = true;
				Invoke(b, "Awake", null);
			}
		}

		internal static void Destroy(Object target, float t) { if (target) doomed.Add((target, Time.time + t)); }

		static void Remove(GameObject go)
		{
			go.destroyed = true;
			objects.Remove(go);
			foreach (var c in go.components) c.destroyed = true;
			foreach (var child in go.transform.children.ToList()) Remove(child.gameObject);
		}

		internal static GameObject Copy(GameObject source, Transform parent)
		{
			// The copy keeps the source's name, unlike Unity's Instantiate, which appends (Clone).
			var go = new GameObject(source.name) { tag = source.tag, layer = source.layer, activeSelf = source.activeSelf };
			go.transform.parent = parent;
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			go.transform.localScale = source.transform.localScale;
			foreach (var c in source.components.Where(c => !(c is Transform))) go.components.Add(c.Clone(go));
			foreach (var child in source.transform.children.ToList()) Copy(child.gameObject, go.transform);
			return go;
		}

		internal static string NameOf(int index) => index >= 0 && index < BuildOrder.Length ? BuildOrder[index] : "#" + index;

		internal static AsyncOperation Load(string name, bool additive, int delay)
		{
			LevelsAsked.Add(name);
			if (delay == 0 || pending == null) pending = (name, additive, frameCount + delay);
			return new AsyncOperation { doneFrame = frameCount + delay };
		}

		static void DoLoad(string name, bool additive)
		{
			if (!additive)
			{
				foreach (var go in Live()) Remove(go);
				routines.Clear(); doomed.Clear(); touching.Clear();
				loadedLevel = Array.IndexOf(BuildOrder, name);
				LoadedScene = name;
			}
			Time.timeSinceLevelLoad = 0;
			building = true;
			try { Scenes(name); }
			finally { building = false; }
			Awaken();
		}
	}
}
