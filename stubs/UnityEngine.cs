// A plain stand-in for the Unity engine (UnityEngine), not the engine: only what src/ calls, and Host,
// the frame loop that the example drives in the engine's place. Nothing is drawn or heard.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public float this[int i] => i == 0 ? x : i == 1 ? y : z;
		public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
		/// <summary>
		/// A zero vector gives NaN components here (0 times infinity), where Unity returns the zero
		/// vector for one too small to normalise.
		/// </summary>
		public Vector3 normalized => this * (1 / magnitude);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
		public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		public override string ToString() => $"({x + 0f:0.##}, {y + 0f:0.##}, {z + 0f:0.##})";
	}

	// Held as the three axes it turns x, y and z to, in place of the four quaternion numbers.
	public struct Quaternion
	{
		Vector3 x, y, z;
		Quaternion(Vector3 x, Vector3 y, Vector3 z) { this.x = x; this.y = y; this.z = z; }
		public static readonly Quaternion identity = new Quaternion(new Vector3(1, 0, 0), new Vector3(0, 1, 0), new Vector3(0, 0, 1));
		public static Vector3 operator *(Quaternion q, Vector3 v) => q.x * v.x + q.y * v.y + q.z * v.z;
		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(a * b.x, a * b.y, a * b.z);
		public static Quaternion Inverse(Quaternion q) => new Quaternion(new Vector3(q.x.x, q.y.x, q.z.x), new Vector3(q.x.y, q.y.y, q.z.y), new Vector3(q.x.z, q.y.z, q.z.z));
		public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
		{
			var f = forward.normalized;
			var r = Vector3.Cross(upwards, f).normalized;
			return new Quaternion(r, Vector3.Cross(f, r), f);
		}
		// Unity's order: z first, then x, then y.
		public static Quaternion Euler(Vector3 euler)
		{
			float cx = MathF.Cos(euler.x * MathF.PI / 180), sx = MathF.Sin(euler.x * MathF.PI / 180), cy = MathF.Cos(euler.y * MathF.PI / 180),
				sy = MathF.Sin(euler.y * MathF.PI / 180), cz = MathF.Cos(euler.z * MathF.PI / 180), sz = MathF.Sin(euler.z * MathF.PI / 180);
			var turnY = new Quaternion(new Vector3(cy, 0, -sy), new Vector3(0, 1, 0), new Vector3(sy, 0, cy));
			var turnX = new Quaternion(new Vector3(1, 0, 0), new Vector3(0, cx, sx), new Vector3(0, -sx, cx));
			var turnZ = new Quaternion(new Vector3(cz, sz, 0), new Vector3(-sz, cz, 0), new Vector3(0, 0, 1));
			return turnY * turnX * turnZ;
		}
		public Vector3 eulerAngles => new Vector3(Degrees(MathF.Asin(Math.Clamp(-z.y, -1, 1))), Degrees(MathF.Atan2(z.x, z.z)), Degrees(MathF.Atan2(x.y, y.y)));
		static float Degrees(float radians) => (radians * 180 / MathF.PI + 360) % 360;
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public enum KeyCode { Mouse0, Mouse1, UpArrow, DownArrow }

	public static class Input
	{
		internal static HashSet<KeyCode> held = new HashSet<KeyCode>(), before = new HashSet<KeyCode>();
		public static Vector3 mousePosition;
		public static bool GetKey(KeyCode key) => held.Contains(key);
		public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !before.Contains(key);
		public static bool GetKeyUp(KeyCode key) => !held.Contains(key) && before.Contains(key);
	}

	public static class Time
	{
		public static float deltaTime, time;
	}

	public static class Mathf
	{
		public const float Infinity = float.PositiveInfinity;
	}

	public class Object
	{
		public virtual string name { get; set; }
		/// <summary>
		/// Only a GameObject is accepted here and any other Object fails the cast, while Unity also
		/// clones components and assets.
		/// </summary>
		public static Object Instantiate(Object original) => Host.Instantiate((GameObject)original);
		/// <summary>
		/// Unity's == reports a destroyed object as null; here it stays non-null and is only taken
		/// out of the scene at the end of the Step.
		/// </summary>
		public static void Destroy(Object obj) => Host.doomed.Add((GameObject)obj);
		internal Object Copy() => (Object)MemberwiseClone();
	}

	public class GameObject : Object
	{
		internal static List<GameObject> all = new List<GameObject>();
		internal List<Component> parts = new List<Component>();
		internal bool inScene = true;
		public int layer;
		public bool activeSelf { get; private set; } = true;
		public GameObject(string name) { this.name = name; all.Add(this); AddComponent<Transform>(); }
		public GameObject gameObject => this;
		public Transform transform => GetComponent<Transform>();
		public Renderer renderer => GetComponent<Renderer>();
		public Collider collider => GetComponent<Collider>();
		internal bool running => inScene && activeSelf && (transform.parent == null || transform.parent.gameObject.running);
		/// <summary>
		/// This sets the flag only; Unity also calls OnEnable or OnDisable on the object's scripts.
		/// </summary>
		public void SetActive(bool value) => activeSelf = value;
		public T AddComponent<T>() where T : Component, new()
		{
			// No Awake is called, here or later, while Unity calls it from AddComponent on an
			// active object; Start waits for the next Step.
			var part = new T { gameObject = this };
			parts.Add(part);
			return part;
		}
		public T GetComponent<T>() where T : Component => parts.OfType<T>().FirstOrDefault();
		public void SendMessage(string methodName)
		{
			// This throws when no script has the method, where Unity's default only logs an error.
			if (parts.OfType<MonoBehaviour>().Count(script => script.Call(methodName)) == 0)
				throw new MissingMethodException($"SendMessage {methodName} has no receiver on {name}");
		}
		public static GameObject Find(string name) => all.FirstOrDefault(g => g.running && g.name == name);
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public Renderer renderer => gameObject.renderer;
		public Collider collider => gameObject.collider;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
	}

	public class Transform : Component
	{
		public Transform parent;
		public Vector3 localPosition, localScale = new Vector3(1, 1, 1);
		Quaternion localRotation = Quaternion.identity;
		public Transform root => parent == null ? this : parent.root;
		public Vector3 position
		{
			// Only the parent's rotation and position apply: unlike Unity, a parent's scale does
			// not stretch a child's offset.
			get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
			set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
		}
		public Quaternion rotation
		{
			get => parent == null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
		}
		public void LookAt(Transform target) => LookAt(target, new Vector3(0, 1, 0));
		public void LookAt(Transform target, Vector3 worldUp) => rotation = Quaternion.LookRotation(target.position - position, worldUp);
	}

	public class MonoBehaviour : Component
	{
		internal bool started;
		internal bool Call(string methodName)
		{
			var method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			method?.Invoke(this, null);
			return method != null;
		}
		public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0);
		public void InvokeRepeating(string methodName, float time, float repeatRate) =>
			Host.calls.Add(new Host.Call { script = this, method = methodName, due = Time.time + time, repeat = repeatRate });
		public void CancelInvoke() => Host.calls.RemoveAll(c => c.script == this);
		public void CancelInvoke(string methodName) => Host.calls.RemoveAll(c => c.script == this && c.method == methodName);
		public bool IsInvoking(string methodName) => Host.calls.Any(c => c.script == this && c.method == methodName);
	}

	public class Material : Object
	{
		public Texture2D mainTexture;
		public Color color = new Color(1, 1, 1, 1);
	}

	public class Texture2D : Object { }

	public class AudioClip : Object { }

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material;
	}

	public class TrailRenderer : Renderer { }

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public struct LayerMask
	{
		public int value;
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	public class Camera : Component
	{
		public static Camera main;
		// The screen point is taken as offsets along the camera's right and up; the ray goes along its forward.
		public Ray ScreenPointToRay(Vector3 position) =>
			new Ray(transform.position + transform.rotation * new Vector3(position.x, position.y, 0), transform.rotation * new Vector3(0, 0, 1));
	}

	public static class Physics
	{
		// Each collider is a unit box around its object's position; the nearest hit within maxDistance wins.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = default;
			foreach (var g in GameObject.all.Where(g => g.running && g.collider != null && g.collider.enabled && (layerMask >> g.layer & 1) == 1))
			{
				float near = 0, far = maxDistance;
				var offset = ray.origin - g.transform.position;
				for (var i = 0; i < 3; i++)
				{
					float a = (-0.5f - offset[i]) / ray.direction[i], b = (0.5f - offset[i]) / ray.direction[i];
					near = Math.Max(near, Math.Min(a, b));
					far = Math.Min(far, Math.Max(a, b));
				}
				if (near <= far)
				{
					maxDistance = near;
					hitInfo.collider = g.collider;
				}
			}
			return hitInfo.collider != null;
		}
	}

	public struct AnimatorStateInfo
	{
		internal string state;
		public bool IsName(string name) => name == state;
	}

	public class Animator : Component
	{
		string state;
		Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public void Play(string stateName) => state = stateName;
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { state = state };
		public void SetBool(string name, bool value) => bools[name] = value;
		public bool GetBool(string name) => bools.TryGetValue(name, out var value) && value;
	}

	public class AudioSource : Component
	{
		public AudioClip clip;
		/// <summary>
		/// This is a plain field that only Play sets; in Unity isPlaying is read-only and turns
		/// false when the clip ends.
		/// </summary>
		public bool isPlaying;
		public void Play() => isPlaying = true;
	}

	public class ParticleEmitter : Component
	{
		public bool emit;
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying;
		public void Play() => isPlaying = true;
	}

	// The engine's player loop, which the example drives: one Step is one frame.
	public static class Host
	{
		internal class Call { internal MonoBehaviour script; internal string method; internal float due, repeat; }
		internal static List<Call> calls = new List<Call>();
		internal static List<GameObject> doomed = new List<GameObject>();
		static List<(GameObject target, string kind, float start, float time, Action<float> apply)> tweens = new();

		public static void Clear()
		{
			GameObject.all.Clear();
			calls.Clear();
			doomed.Clear();
			tweens.Clear();
			Input.held.Clear();
			Time.time = 0;
		}

		// A prefab: kept out of the scene, so it does not run, and Instantiate copies it in.
		public static void KeepOut(GameObject prefab) => Hierarchy(prefab).ForEach(g => g.inScene = false);

		static List<GameObject> Hierarchy(GameObject root) => GameObject.all.Where(g => Under(g.transform, root.transform)).ToList();
		static bool Under(Transform t, Transform root) => t != null && (t == root || Under(t.parent, root));

		internal static GameObject Instantiate(GameObject original)
		{
			var copies = Hierarchy(original).ToDictionary(g => (Object)g, g => g.Copy());
			foreach (GameObject g in copies.Values.ToList())
			{
				g.inScene = true;
				g.parts = g.parts.Select(part => (Component)(copies[part] = part.Copy())).ToList();
				GameObject.all.Add(g);
			}
			// Fields that pointed into the original point at the copy's parts.
			foreach (var copy in copies.Values)
				for (var type = copy.GetType(); type != typeof(Object); type = type.BaseType)
					foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (field.GetValue(copy) is Object value && copies.TryGetValue(value, out var moved))
							field.SetValue(copy, moved);
			var clone = (GameObject)copies[original];
			clone.name += "(Clone)";
			return clone;
		}

		// A new tween on the same value replaces the running one. It counts the frame it is started in,
		// so one started again every frame still moves.
		internal static void Tween(GameObject target, string kind, float time, Action<float> apply)
		{
			tweens.RemoveAll(t => t.target == target && t.kind == kind);
			tweens.Add((target, kind, Time.time - Time.deltaTime, time, apply));
		}

		public static void Step(float seconds, Vector3 mouse, params KeyCode[] held)
		{
			Time.deltaTime = seconds;
			Time.time += seconds;
			Input.mousePosition = mouse;
			Input.before = Input.held;
			Input.held = new HashSet<KeyCode>(held);
			var scripts = GameObject.all.Where(g => g.running).SelectMany(g => g.parts.OfType<MonoBehaviour>()).ToList();
			foreach (var script in scripts.Where(s => !s.started))
			{
				script.started = true;
				script.Call("Start");
			}
			// Each Step calls FixedUpdate exactly once, with Time.deltaTime as the frame's length;
			// Unity runs it zero or more times per frame and gives it fixedDeltaTime.
			foreach (var message in new[] { "FixedUpdate", "Update" })
				foreach (var script in scripts.Where(s => s.gameObject.running))
					script.Call(message);
			foreach (var call in calls.Where(c => c.due <= Time.time).OrderBy(c => c.due).ToList())
			{
				if (!calls.Contains(call))
					continue;
				if (call.repeat > 0)
					call.due += call.repeat;
				else
					calls.Remove(call);
				call.script.Call(call.method);
			}
			foreach (var tween in tweens.ToList())
			{
				var done = Math.Min(1, (Time.time - tween.start) / tween.time);
				tween.apply(done);
				if (done >= 1)
					tweens.Remove(tween);
			}
			foreach (var script in scripts.Where(s => s.gameObject.running))
				script.Call("LateUpdate");
			doomed.SelectMany(Hierarchy).ToList().ForEach(g => g.inScene = false);
			doomed.Clear();
			calls.RemoveAll(c => !c.script.gameObject.inScene);
			tweens.RemoveAll(t => !t.target.inScene);
		}
	}
}
