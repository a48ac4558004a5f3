// Stand-in for the engine's object model (UnityEngine): game objects, components, the transform
// hierarchy and the plain components the scripts touch. Nothing here renders, plays or simulates
// beyond what ../shared/engine.md lists.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using StandIn;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;
		public string name
		{
			get => this is Component c ? c.gameObject.name : objectName;
			set { if (this is Component c) c.gameObject.name = value; else objectName = value; }
		}

		public static implicit operator bool(Object o) => o is not null && !o.destroyed;
		public static void Destroy(Object obj) => Host.Destroy(obj, 0);
		public static void Destroy(Object obj, float t) => Host.Destroy(obj, t);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var source = original as GameObject ?? ((Component)original).gameObject;
			var copy = Host.Copy(source, null);
			copy.name = source.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Host.Awaken();
			return original is GameObject ? copy : copy.GetComponent(original.GetType());
		}
		public static Object[] FindObjectsOfType(Type type)
		{
			var found = Host.Live().SelectMany(go => go.components).Where(type.IsInstanceOfType).ToList();
			var result = System.Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++) result.SetValue(found[i], i);
			return (Object[])result;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelf = true;
		public int layer;
		public string tag = "Untagged";
		public Transform transform { get; }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Host.objects.Add(this);
		}

		public bool active
		{
			get => activeSelf;
			set { activeSelf = value; if (value) Host.Awaken(); }
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			Host.Awaken();
			return c;
		}

		public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
		public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type);
		public Light light => GetComponent<Light>();
		public Renderer renderer => GetComponent<Renderer>();
		public Animation animation => GetComponent<Animation>();

		// A path "a/b/c" names an object and its parents; a leading "/" puts "a" at the root.
		public static GameObject Find(string path)
		{
			var parts = path.TrimStart('/').Split('/');
			foreach (var go in Host.Live())
			{
				// In this stub only the object's own active flag is checked, so an active child
				// under an inactive parent is still found, while Unity finds only objects active
				// in the hierarchy.
				if (!go.activeSelf) continue;
				var t = go.transform;
				int i = parts.Length - 1;
				while (i >= 0 && t != null && t.gameObject.name == parts[i]) { t = t.parent; i--; }
				if (i < 0 && (!path.StartsWith("/") || t == null)) return go;
			}
			return null;
		}

		/// <summary>
		/// In this stub an undefined tag simply gives an empty array, while Unity throws for a tag
		/// that is not defined.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) => Host.Live().Where(go => go.activeSelf && go.tag == tag).ToArray();
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public Renderer renderer => GetComponent<Renderer>();
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public Camera camera => GetComponent<Camera>();
		public Light light => GetComponent<Light>();
		public AudioSource audio => GetComponent<AudioSource>();
		public Animation animation => GetComponent<Animation>();
		public HingeJoint hingeJoint => GetComponent<HingeJoint>();
		public ParticleEmitter particleEmitter => GetComponent<ParticleEmitter>();
		public Component GetComponent(Type type) => gameObject.GetComponent(type);
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public Component GetComponent(string type) => gameObject.GetComponent(type);

		internal Component Clone(GameObject owner)
		{
			var c = (Component)MemberwiseClone();
			c.gameObject = owner;
			c.Cloned();
			return c;
		}
		internal virtual void Cloned() { }
	}

	public sealed class Transform : Component, IEnumerable
	{
		public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		Quaternion local = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		// Setting the parent keeps the world position and rotation, as the engine does.
		public Transform parent
		{
			get => parentTransform;
			set
			{
				var p = position; var r = rotation;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				// In this stub localScale is left as it was, so world scale changes under a scaled
				// parent, while Unity also adjusts the scale to keep it.
				position = p; rotation = r;
			}
		}

		internal Vector3 lossyScale => parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale);

		public Vector3 position
		{
			get => parent == null ? localPosition : parent.rotation * Vector3.Scale(parent.lossyScale, localPosition) + parent.position;
			set
			{
				if (parent == null) { localPosition = value; return; }
				var s = parent.lossyScale;
				var v = Quaternion.Inverse(parent.rotation) * (value - parent.position);
				localPosition = new Vector3(v.x / s.x, v.y / s.y, v.z / s.z);
			}
		}

		public Quaternion localRotation { get => local; set => local = value.Normalized(); }
		public Quaternion rotation
		{
			get => parent == null ? local : parent.rotation * local;
			set => local = parent == null ? value.Normalized() : Quaternion.Inverse(parent.rotation) * value.Normalized();
		}
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 localEulerAngles { get => local.eulerAngles; set => local = Quaternion.Euler(value); }

		public void Rotate(Vector3 eulers) => local = (local * Quaternion.Euler(eulers)).Normalized();
		public void Translate(Vector3 v) => position += rotation * v;
		public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z));
		public void LookAt(Vector3 target) => rotation = Quaternion.LookRotation(target - position, Vector3.up);
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public bool useGUILayout = true;
		internal bool awoken, started;
		internal override void Cloned() { awoken = started = false; }

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Host.Run(new Host.Routine { owner = this, body = routine });
			return new Coroutine();
		}
	}

	public class Renderer : Component
	{
		public Material material = new Material();
		internal override void Cloned() { material = material.Copy(); }
	}

	public class Material : Object
	{
		public Texture mainTexture;
		public Vector2 mainTextureOffset;
		public Vector2 mainTextureScale = new Vector2(1, 1);
		/// <summary>
		/// In this stub only "_MainTex" is stored and other property names are ignored, while Unity
		/// keeps an offset and scale for each texture property.
		/// </summary>
		public void SetTextureOffset(string property, Vector2 offset) { if (property == "_MainTex") mainTextureOffset = offset; }
		public void SetTextureScale(string property, Vector2 scale) { if (property == "_MainTex") mainTextureScale = scale; }
		internal Material Copy() => (Material)MemberwiseClone();
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture { }

	public enum RenderTextureFormat { Default, ARGB32, Depth }

	public class RenderTexture : Texture
	{
		/// <summary>
		/// In this stub a new render texture counts as created, while Unity's IsCreated is false
		/// until the texture is actually created.
		/// </summary>
		bool created = true;
		public RenderTextureFormat format;
		public int depth;
		public void Release() { created = false; }
		public bool IsCreated() => created;
		public void DiscardContents() { }
	}

	public enum LightType { Spot, Directional, Point }

	public class Light : Behaviour
	{
		public float intensity = 1;
		public LightType type = LightType.Point;
	}

	public enum CameraClearFlags { Skybox, SolidColor, Depth, Nothing }
	public enum RenderingPath { UsePlayerSettings, VertexLit, Forward, DeferredLighting }

	public class Camera : Behaviour
	{
		public float fieldOfView = 60, nearClipPlane = 0.3f, farClipPlane = 1000;
		public CameraClearFlags clearFlags;
		public RenderTexture targetTexture;
		public RenderingPath renderingPath;
		public void DoClear() { }
		/// <summary>
		/// In this stub the point is ignored and the ray always runs along the camera's forward
		/// axis, while Unity casts the ray through the given viewport point.
		/// </summary>
		public Ray ViewportPointToRay(Vector3 point) => new Ray(transform.position, transform.rotation * Vector3.forward);
		public static Camera main => Host.Live().Where(go => go.activeSelf && go.tag == "MainCamera")
			.Select(go => go.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1, pitch = 1;
		public bool isPlaying;
		/// <summary>
		/// In this stub isPlaying stays true after Play until code clears it, while Unity's turns
		/// false when playback ends.
		/// </summary>
		public void Play() { isPlaying = true; }
	}

	public class AnimationClip : Object { public float length = 1; }
	public class AnimationState { public float speed = 1; }

	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public AnimationClip clip = new AnimationClip();
		/// <summary>
		/// In this stub an unknown name creates and keeps a new state, while Unity returns null for
		/// a name that has no state.
		/// </summary>
		public AnimationState this[string name] => states.TryGetValue(name, out var s) ? s : states[name] = new AnimationState();
	}

	public struct JointMotor { public float targetVelocity, force; public bool freeSpin; }
	public class HingeJoint : Component { public JointMotor motor = new JointMotor { targetVelocity = 10, force = 10 }; }

	public struct Particle { public float size; public Vector3 position; }
	public class ParticleEmitter : Component
	{
		Particle[] store = new Particle[0];
		public Particle[] particles { get => (Particle[])store.Clone(); set => store = (Particle[])value.Clone(); }
	}

	public enum RigidbodyInterpolation { None, Interpolate, Extrapolate }

	public class Rigidbody : Component
	{
		bool sleeping;
		public Vector3 velocity, angularVelocity, inertiaTensor;
		public Quaternion inertiaTensorRotation = Quaternion.identity;
		public float mass = 1;
		public bool isKinematic;
		public int solverIterationCount = 6;
		public RigidbodyInterpolation interpolation;
		public Vector3 position { get => transform.position; set => transform.position = value; }

		public void SetDensity(float density)
		{
			var s = transform.lossyScale;
			mass = density * Math.Abs(s.x * s.y * s.z);
		}
		/// <summary>
		/// In this stub velocity changes at once by force / mass × fixedDeltaTime, while Unity
		/// applies forces during the next physics step.
		/// </summary>
		public void AddRelativeForce(Vector3 force) { velocity += transform.rotation * force / mass * Time.fixedDeltaTime; sleeping = false; }
		public void AddRelativeForce(float x, float y, float z) => AddRelativeForce(new Vector3(x, y, z));
		/// <summary>
		/// In this stub torque is divided by mass, while Unity uses the inertia tensor.
		/// </summary>
		public void AddRelativeTorque(Vector3 torque) { angularVelocity += transform.rotation * torque / mass * Time.fixedDeltaTime; sleeping = false; }
		public void Sleep() { sleeping = true; }
		/// <summary>
		/// In this stub only Sleep puts a body to sleep and only the two relative adds wake it,
		/// while Unity also puts slow bodies to sleep by itself.
		/// </summary>
		public bool IsSleeping() => sleeping;
		internal bool Moves => !isKinematic && !sleeping;
	}

	public class Collider : Component
	{
		public bool isTrigger;
		internal Vector3 Min => transform.position - transform.lossyScale / 2;
		internal Vector3 Max => transform.position + transform.lossyScale / 2;
	}

	public class MeshCollider : Collider { public bool convex; }

	public class Collision
	{
		public Vector3 relativeVelocity;
		public GameObject gameObject;
		public Collider collider;
	}

	public struct RaycastHit
	{
		public float distance;
		public Vector3 point;
		public Collider collider;
	}

	public class ExecuteInEditMode : Attribute { }
}
