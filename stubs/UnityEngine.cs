// Stand-in for the Unity engine (UnityEngine), which cannot be had here: the members that src/ calls,
// and Engine, a frame loop that plays the engine's part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using N = System.Numerics;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public static implicit operator bool(Object o) => o != null && !o.destroyed;

		/// <summary>
		/// At once: a GameObject leaves the scene with its children and components.
		/// </summary>
		public static void Destroy(Object o) {
			// Destroys at once, so the object tests false later in the same frame; Unity waits
			// until the end of the current frame's update loop.
			if (o is GameObject g)
			{
				Engine.objects.Remove(g);
				g.components.ForEach(c => c.destroyed = true);
				foreach (var child in Engine.objects.ToArray()) if (child.transform.parent == g.transform) Destroy(child);
			}
			else if (o is Component c) c.gameObject.components.Remove(c);
			o.destroyed = true;
		}
	}

	public class GameObject : Object
	{
		public string name;
		public Transform transform;
		internal List<Component> components = new List<Component>();
		public bool activeSelf { get; private set; } = true;

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy => activeSelf && (!transform.parent || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value) => activeSelf = value;

		public T AddComponent<T>() where T : Component, new() {
			var c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

		public void SendMessage(string method, object value = null) {
			foreach (var s in components.OfType<MonoBehaviour>().ToArray()) s.Message(method, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string name => gameObject.name;
		public Component GetComponent(Type type) => gameObject.GetComponent(type);
		public T GetComponent<T>() where T : Component => GetComponent(typeof(T)) as T;
		public void SendMessage(string method, object value = null) => gameObject.SendMessage(method, value);
	}

	public class Transform : Component
	{
		/// <summary>
		/// A plain field: setting it keeps localPosition, so the world position changes. Unity's
		/// parent setter keeps the world position instead.
		/// </summary>
		public Transform parent;
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Vector3 position {
			get => parent ? parent.position + parent.rotation * localPosition : localPosition;
			set => localPosition = parent ? Quaternion.Inverse(parent.rotation) * (value - parent.position) : value;
		}

		public Quaternion rotation {
			get => parent ? parent.rotation * localRotation : localRotation;
			set => localRotation = parent ? Quaternion.Inverse(parent.rotation) * value : value;
		}

		public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
		public Vector3 eulerAngles => rotation.eulerAngles;
		public Vector3 forward => rotation * new Vector3(0, 0, 1);
		public Vector3 right => rotation * new Vector3(1, 0, 0);
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		internal Vector3(N.Vector3 v) : this(v.X, v.Y, v.Z) {}
		internal N.Vector3 n => new N.Vector3(x, y, z);

		public static Vector3 up => new Vector3(0, 1, 0);
		public float magnitude => n.Length();
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.n + b.n);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.n - b.n);
		public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.n * f);
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => new Vector3(N.Vector3.Lerp(a.n, b.n, Mathf.Clamp01(t)));
		public override string ToString() => FormattableString.Invariant($"({x:F2}, {y:F2}, {z:F2})");
	}

	public struct Quaternion
	{
		const float degrees = 180 / MathF.PI;
		internal N.Quaternion q;

		Quaternion(N.Quaternion q) { this.q = q; }

		public static Quaternion identity => new Quaternion(N.Quaternion.Identity);

		public static Quaternion Euler(Vector3 e) => new Quaternion(N.Quaternion.CreateFromYawPitchRoll(e.y / degrees, e.x / degrees, e.z / degrees));
		public static Quaternion AngleAxis(float angle, Vector3 axis) => new Quaternion(N.Quaternion.CreateFromAxisAngle(N.Vector3.Normalize(axis.n), angle / degrees));
		public static Quaternion Slerp(Quaternion a, Quaternion b, float t) => new Quaternion(N.Quaternion.Slerp(a.q, b.q, Mathf.Clamp01(t)));
		public static Quaternion Inverse(Quaternion a) => new Quaternion(N.Quaternion.Inverse(a.q));
		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(a.q * b.q);
		public static Vector3 operator *(Quaternion a, Vector3 v) => new Vector3(N.Vector3.Transform(v.n, a.q));

		public Vector3 eulerAngles {
			get {
				float x = q.X, y = q.Y, z = q.Z, w = q.W;
				float pitch = MathF.Asin(Math.Clamp(2 * (w * x - y * z), -1, 1));
				float yaw = MathF.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y));
				float roll = MathF.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z));
				return new Vector3(Wrap(pitch), Wrap(yaw), Wrap(roll));
			}
		}

		static float Wrap(float radians) => (radians * degrees % 360 + 360) % 360;
	}

	public static class Mathf
	{
		public static float Abs(float f) => MathF.Abs(f);
		public static float Clamp01(float f) => Math.Clamp(f, 0, 1);
		public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
	}

	public static class Time
	{
		public static float deltaTime, time, timeScale = 1;
	}

	public enum KeyCode { R }

	/// <summary>
	/// The host's part fills held (mouse0, mouse1, key names) and axes.
	/// </summary>
	public static class Input
	{
		public static HashSet<string> held = new HashSet<string>();
		internal static HashSet<string> last = new HashSet<string>();
		public static Dictionary<string, float> axes = new Dictionary<string, float>();

		public static bool GetMouseButton(int button) => held.Contains("mouse" + button);
		public static bool GetMouseButtonDown(int button) => Down("mouse" + button);
		public static bool GetKeyDown(KeyCode key) => Down(key.ToString());
		public static float GetAxis(string axis) => axes.TryGetValue(axis, out var v) ? v : 0;
		static bool Down(string name) => held.Contains(name) && !last.Contains(name);
	}

	public enum CursorLockMode { None, Locked }

	public static class Cursor
	{
		public static CursorLockMode lockState;
		public static bool visible = true;
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
	}

	/// <summary>
	/// A box of size centred on its object, along the world's axes.
	/// </summary>
	public class Collider : Component
	{
		/// <summary>
		/// This box ignores its transform's rotation and scale. Unity's BoxCollider turns and
		/// scales with its transform.
		/// </summary>
		public Vector3 size = new Vector3(1, 1, 1);
		public bool isTrigger;
		internal N.Vector3 min => transform.position.n - size.n / 2;
		internal N.Vector3 max => transform.position.n + size.n / 2;
	}

	public static class Physics
	{
		/// <summary>
		/// The nearest collider that the ray enters; one that holds the origin is not hit.
		/// </summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance) {
			hit = new RaycastHit();
			var o = origin.n;
			var d = N.Vector3.Normalize(direction.n);
			foreach (var c in Engine.Live<Collider>())
			{
				N.Vector3 a = (c.min - o) / d, b = (c.max - o) / d;
				var near = N.Vector3.Min(a, b);
				var far = N.Vector3.Max(a, b);
				float enter = MathF.Max(near.X, MathF.Max(near.Y, near.Z));
				if (enter > 0 && enter <= MathF.Min(far.X, MathF.Min(far.Y, far.Z)) && enter <= maxDistance)
				{
					maxDistance = enter;
					hit.collider = c;
					hit.point = new Vector3(o + d * enter);
				}
			}
			return hit.collider;
		}

		internal static bool Overlap(Collider a, Collider b) {
			var lo = N.Vector3.Max(a.min, b.min);
			var hi = N.Vector3.Min(a.max, b.max);
			return lo.X < hi.X && lo.Y < hi.Y && lo.Z < hi.Z;
		}
	}

	public class Rigidbody : Component
	{
		/// <summary>
		/// Engine.Frame only adds velocity × deltaTime, with no gravity or collision response. A
		/// non-kinematic Unity rigidbody falls by default.
		/// </summary>
		public Vector3 velocity;
		public bool isKinematic;
		public void MovePosition(Vector3 p) => transform.position = p;
	}

	public class AudioSource : Component
	{
		public float pitch = 1;
		/// <summary>
		/// Stays true until Stop, even with no clip. In Unity, a finished non-looping clip turns
		/// this false.
		/// </summary>
		public bool isPlaying { get; private set; }
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
	}

	public class ParticleSystem : Component
	{
		public bool enableEmission = true;
		public int emitted { get; private set; }
		public void Emit(int count) => emitted += count;
	}

	public class LineRenderer : Component
	{
		public Vector3[] points = new Vector3[2];
		public void SetPosition(int index, Vector3 p) => points[index] = p;
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class Renderer : Behaviour {}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
		internal List<Coroutine> coroutines = new List<Coroutine>();

		public void StartCoroutine(IEnumerator routine) => Begin(routine, null);
		public void StartCoroutine(string method) => Begin((IEnumerator)Message(method), method);
		public void StopCoroutine(string method) => coroutines.RemoveAll(c => c.method == method);

		void Begin(IEnumerator routine, string method) {
			var c = new Coroutine { routine = routine, method = method };
			coroutines.Add(c);
			Resume(c);
		}

		internal void Resume(Coroutine c) {
			if (!c.routine.MoveNext()) { coroutines.Remove(c); return; }
			c.frame = Engine.frame;
			c.at = Time.time + (c.routine.Current is WaitForSeconds w ? w.seconds : 0);
		}

		internal object Message(string method, object value = null) {
			// GetMethods lists only public methods, so a private Start, Update or receiver is
			// never called, unlike in Unity. A message with no receiver is ignored here, where
			// Unity logs an error.
			var m = GetType().GetMethods().FirstOrDefault(x => x.Name == method && x.GetParameters().Length < 2);
			return m?.Invoke(this, m.GetParameters().Length == 1 ? new[] { value } : null);
		}
	}

	public class Coroutine
	{
		internal IEnumerator routine;
		internal string method;
		internal int frame;
		internal float at;
	}

	/// <summary>
	/// The frame loop (not in Unity's API): Frame runs one frame, Clear empties the scene.
	/// </summary>
	public static class Engine
	{
		public static List<GameObject> objects = new List<GameObject>();
		internal static int frame;
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		internal static T[] Live<T>() => objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();

		static bool Runs(MonoBehaviour s) => s && s.enabled && s.gameObject.activeInHierarchy;

		public static void Frame(float deltaTime = 1 / 60f) {
			frame++;
			Time.deltaTime = deltaTime * Time.timeScale;
			Time.time += Time.deltaTime;
			Each(null);
			// Runs exactly once a frame, before Update, whereas Unity runs FixedUpdate on its own
			// fixed step, zero or more times a frame.
			Each("FixedUpdate");
			foreach (var b in Live<Rigidbody>()) if (!b.isKinematic) b.transform.position += b.velocity * Time.deltaTime;
			var colliders = Live<Collider>();
			// OnTriggerEnter reaches only the trigger's object, and only for colliders whose own
			// object has a Rigidbody. Unity also sends it to the other object.
			foreach (var trigger in colliders.Where(c => c.isTrigger))
				foreach (var c in colliders)
				{
					if (c.gameObject == trigger.gameObject || !c.GetComponent(typeof(Rigidbody))) continue;
					if (!trigger || !c || !Physics.Overlap(trigger, c)) touching.Remove((trigger, c));
					else if (touching.Add((trigger, c))) trigger.SendMessage("OnTriggerEnter", c);
				}
			Each("Update");
			foreach (var s in Live<MonoBehaviour>())
				foreach (var c in s.coroutines.ToArray())
					if (Runs(s) && s.coroutines.Contains(c) && c.frame < frame && Time.time >= c.at) s.Resume(c);
			Input.last = new HashSet<string>(Input.held);
		}

		static void Each(string method) {
			foreach (var s in Live<MonoBehaviour>())
			{
				if (!Runs(s)) continue;
				if (!s.started) { s.started = true; s.Message("Start"); }
				if (method != null) s.Message(method);
			}
		}

		public static void Clear() {
			objects.Clear();
			touching.Clear();
			Input.held.Clear();
			Input.last.Clear();
			Input.axes.Clear();
			Time.time = 0;
			Time.timeScale = 1;
			frame = 0;
		}
	}
}
