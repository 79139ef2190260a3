// A plain stand-in for the game engine, not the engine: the members that the game's scripts and the
// example host call, with just enough behaviour for the scripts to run. Fixed frames call the scripts
// by name; colliders are axis-aligned boxes; input is set by the host; GUI calls are kept as text for
// the host to print and nothing is drawn or played.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;
		internal bool destroyed;

		public static implicit operator bool (Object o) { return o != null && !o.destroyed; }
		internal Object Copy () { return (Object) MemberwiseClone(); }
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) { return Engine.Instantiate(original, position, rotation); }
		public static void Destroy (Object o) { Destroy(o, 0); }
		public static void Destroy (Object o, float t) { Engine.doomed.Add((o, Time.time + t)); }
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public Renderer renderer { get { return (Renderer) GetComponent(typeof(Renderer)); } }
		public AudioSource audio { get { return (AudioSource) GetComponent(typeof(AudioSource)); } }
		public Component GetComponent (Type type) { return gameObject.GetComponent(type); }
		public Component GetComponent (string type) { return gameObject.components.FirstOrDefault(c => c.GetType().Name == type); }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public int layer;
		public Transform transform;
		public List<Component> components = new List<Component>();

		public GameObject (string name) {
			this.name = name;
			transform = (Transform) AddComponent(typeof(Transform));
			Engine.scene.Add(this);
		}

		public Component GetComponent (Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }

		public Component AddComponent (Type type) {
			Component c = (Component) Activator.CreateInstance(type);
			c.gameObject = this;
			c.name = name;
			components.Add(c);
			Engine.Call(c, "Awake");
			return c;
		}
	}

	public class Transform : Component {
		private Vector3 place;
		private Transform above;
		internal List<Transform> children = new List<Transform>();
		/// <summary>
		/// Rotation is kept apart from the parent chain: turning a parent leaves its children's
		/// rotation and position as they were, unlike Unity, where children turn and swing round
		/// with their parent.
		/// </summary>
		public Quaternion rotation = Quaternion.identity;

		// Children keep their offset: moving a parent moves them by as much.
		public Vector3 position {
			get { return place; }
			set {
				Vector3 step = value - place;
				place = value;
				foreach (Transform child in children) child.position += step;
			}
		}

		public Transform parent {
			get { return above; }
			set {
				if (above != null) above.children.Remove(this);
				above = value;
				if (value != null) value.children.Add(this);
			}
		}

		// Pitch (x, positive looks down) and yaw (y) in degrees.
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation.eulerAngles = value; } }
		private float pitch { get { return rotation.eulerAngles.x * Mathf.Deg2Rad; } }
		private float yaw { get { return rotation.eulerAngles.y * Mathf.Deg2Rad; } }
		public Vector3 forward { get { return new Vector3(MathF.Sin(yaw) * MathF.Cos(pitch), -MathF.Sin(pitch), MathF.Cos(yaw) * MathF.Cos(pitch)); } }
		public Vector3 right { get { return new Vector3(MathF.Cos(yaw), 0, -MathF.Sin(yaw)); } }
		public Vector3 up { get { return new Vector3(MathF.Sin(yaw) * MathF.Sin(pitch), MathF.Cos(pitch), MathF.Cos(yaw) * MathF.Sin(pitch)); } }

		public void Translate (Vector3 v) { position += right * v.x + up * v.y + forward * v.z; }

		internal void Detach () {
			parent = null;
			children = new List<Transform>();
		}
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 down { get { return new Vector3(0, -1, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public float magnitude { get { return MathF.Sqrt(x * x + y * y + z * z); } }
		public Vector3 normalized { get { return magnitude > 0 ? this / magnitude : zero; } }
		public float this[int i] {
			get { return i == 0 ? x : i == 1 ? y : z; }
			set { if (i == 0) x = value; else if (i == 1) y = value; else z = value; }
		}
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }
		public static Vector3 operator / (Vector3 a, float f) { return new Vector3(a.x / f, a.y / f, a.z / f); }
		public override string ToString () { return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z); }
	}

	public struct Vector2 {
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
	}

	public struct Quaternion {
		/// <summary>
		/// The Euler angles are stored just as given, so eulerAngles reads back values such as -30
		/// unchanged, unlike Unity, whose Quaternion holds x, y, z and w and returns angles wrapped
		/// into 0 to 360.
		/// </summary>
		public Vector3 eulerAngles;
		public static Quaternion identity { get { return new Quaternion(); } }
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public override string ToString () { return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:0.#}, {1:0.#}, {2:0.#}, {3:0.#})", x, y, width, height); }
	}

	public struct RaycastHit {
		public Transform transform;
		public float distance;
		public Vector3 normal;
	}

	public struct LayerMask {
		public int value;
		public static implicit operator LayerMask (int v) { return new LayerMask { value = v }; }
		public static implicit operator int (LayerMask m) { return m.value; }
	}

	// A box of size around the object's position.
	public class Collider : Component {
		/// <summary>
		/// The box never turns with the object's rotation, unlike Unity's BoxCollider, which is
		/// oriented by its transform.
		/// </summary>
		public bool enabled = true;
		public bool isTrigger;
		public Vector3 size = new Vector3(1, 1, 1);
		internal virtual Vector3 half { get { return size / 2; } }

		internal bool Overlaps (Vector3 at, Vector3 extent, Collider other) {
			for (int a = 0; a < 3; a++) {
				if (Math.Abs(at[a] - other.transform.position[a]) >= extent[a] + other.half[a] - 1e-4f) return false;
			}
			return true;
		}
	}

	// A box as wide as the radius and as high as the height.
	public class CharacterController : Collider {
		/// <summary>
		/// One box stands in for the capsule, and Move slides it axis by axis with no slope limit
		/// or step offset, unlike Unity's CharacterController.
		/// </summary>
		public float radius = 0.5f;
		public float height = 2;
		public bool isGrounded;
		internal override Vector3 half { get { return new Vector3(radius, Math.Max(height / 2, radius), radius); } }

		// Axis by axis, stopping at contact with the solid colliders that it does not already overlap.
		public void Move (Vector3 motion) {
			if (!enabled) return;
			List<Collider> solid = Engine.Colliders().Where(c => c != this && !c.isTrigger && !Overlaps(transform.position, half, c)).ToList();
			for (int a = 0; a < 3; a++) {
				if (motion[a] == 0) continue;
				Vector3 at = transform.position;
				at[a] += motion[a];
				bool stopped = false;
				foreach (Collider c in solid) {
					if (!Overlaps(at, half, c)) continue;
					at[a] = c.transform.position[a] + (motion[a] > 0 ? -1 : 1) * (c.half[a] + half[a]);
					stopped = true;
				}
				if (a == 1) isGrounded = stopped && motion.y < 0;
				transform.position = at;
			}
		}
	}

	public static class Physics {
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask = ~4) {
			return Cast(origin, direction, 0, out hitInfo, distance, layerMask);
		}

		public static bool CapsuleCast (Vector3 point1, Vector3 point2, float radius, Vector3 direction, out RaycastHit hitInfo, float distance) {
			// point2 is ignored and only a ray from point1 is cast against boxes grown by radius,
			// unlike Unity, which sweeps the whole capsule between the two points.
			return Cast(point1, direction, radius, out hitInfo, distance, ~4);
		}

		// The nearest box, grown by grow, that the ray enters within distance; boxes that hold the
		// origin are skipped.
		private static bool Cast (Vector3 origin, Vector3 direction, float grow, out RaycastHit hitInfo, float distance, int layerMask) {
			hitInfo = new RaycastHit { distance = distance };
			Vector3 d = direction.normalized;
			foreach (Collider c in Engine.Colliders()) {
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				Vector3 centre = c.transform.position, extent = c.half + new Vector3(grow, grow, grow);
				float near = 0, far = hitInfo.distance;
				int face = -1;
				for (int a = 0; a < 3; a++) {
					if (d[a] == 0) {
						if (Math.Abs(origin[a] - centre[a]) >= extent[a]) far = -1;
						continue;
					}
					float t1 = (centre[a] - extent[a] - origin[a]) / d[a], t2 = (centre[a] + extent[a] - origin[a]) / d[a];
					if (Math.Min(t1, t2) > near) {
						near = Math.Min(t1, t2);
						face = a;
					}
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (face < 0 || near > far) continue;
				hitInfo.transform = c.transform;
				hitInfo.distance = near;
				hitInfo.normal = new Vector3();
				hitInfo.normal[face] = d[face] > 0 ? -1 : 1;
			}
			return hitInfo.transform != null;
		}
	}

	public class Renderer : Component {
		public bool enabled = true;
		public Material material;
	}

	public class Texture : Object { }

	public class Texture2D : Texture { }

	public class Material : Object {
		public Texture mainTexture;
		/// <summary>
		/// Both texture calls do nothing here, unlike Unity, where they change how the material's
		/// texture is placed.
		/// </summary>
		public void SetTextureOffset (string property, Vector2 offset) { }
		public void SetTextureScale (string property, Vector2 scale) { }
	}

	public class TextAsset : Object {
		public string text;
	}

	public class AudioClip : Object {
		public float length;
	}

	public enum AudioRolloffMode { Logarithmic, Linear }

	public class AudioSource : Behaviour {
		public AudioRolloffMode rolloffMode;
		public AudioClip clip;
		public float volume = 1;
		public bool isPlaying;
		/// <summary>
		/// isPlaying stays true until Stop is called, whatever the clip's length, unlike Unity,
		/// where it turns false when a non-looping clip ends.
		/// </summary>
		public void Play () { isPlaying = true; }
		public void Stop () { isPlaying = false; }
	}

	public class GUIStyle { }

	public static class GUI {
		public static void Label (Rect position, string text) { Engine.Draw("Label", position, text); }
		public static void Label (Rect position, string text, GUIStyle style) { Engine.Draw("Label", position, text); }
		public static void Label (Rect position, Texture image) { Engine.Draw("Label", position, image.name); }
		public static void Box (Rect position, string text) { Engine.Draw("Box", position, text); }
		public static void Box (Rect position, Texture image) { Engine.Draw("Box", position, image.name); }
		public static void DrawTexture (Rect position, Texture image) { Engine.Draw("DrawTexture", position, image.name); }
	}

	public static class Screen {
		/// <summary>
		/// The screen is fixed at 800 by 600, unlike Unity, which reports the real window size.
		/// </summary>
		public static int width = 800;
		public static int height = 600;
		public static bool lockCursor;
	}

	public static class Time {
		public static float deltaTime = 0.02f;
		public static float time;
	}

	public static class Mathf {
		public const float Deg2Rad = MathF.PI / 180;
		public static float Floor (float f) { return MathF.Floor(f); }
		public static float Clamp (float value, float min, float max) { return Math.Clamp(value, min, max); }
	}

	public static class Random {
		internal static System.Random numbers = new System.Random();
		public static float Range (float min, float max) { return min + (max - min) * (float) numbers.NextDouble(); }
		public static int Range (int min, int max) { return numbers.Next(min, max); }
	}

	public static class Debug {
		public static void Log (object message) { Console.WriteLine(message); }
	}

	public static class Application {
		public static void LoadLevel (int index) { Engine.load = index; }
	}

	public enum KeyCode { Return, PageUp, KeypadEnter, E, Tab, Y, Escape, Q, Space }

	// Set by the host each frame: keys by name in lower case, "mouse0" and "mouse1" for the buttons.
	public static class Input {
		public static Vector3 mousePosition;
		public static HashSet<string> down = new HashSet<string>();
		public static HashSet<string> held = new HashSet<string>();
		public static Dictionary<string, float> axes = new Dictionary<string, float>();
		/// <summary>
		/// Mouse buttons are left out here, unlike Unity, where anyKeyDown is also true on the
		/// frame a mouse button is pressed.
		/// </summary>
		public static bool anyKeyDown { get { return down.Any(k => !k.StartsWith("mouse")); } }
		public static bool GetKeyDown (string name) { return down.Contains(name.ToLower()); }
		public static bool GetKeyDown (KeyCode key) { return GetKeyDown(key.ToString()); }
		public static bool GetKey (KeyCode key) { return held.Contains(key.ToString().ToLower()); }
		public static bool GetMouseButtonDown (int button) { return down.Contains("mouse" + button); }
		public static bool GetMouseButton (int button) { return held.Contains("mouse" + button); }

		public static float GetAxis (string name) {
			// These two axes jump straight to -1, 0 or 1 from the a, d, w and s keys, unlike
			// Unity's default axes, which also take the arrow keys and ramp up smoothly.
			if (name == "Horizontal") return (held.Contains("d") ? 1 : 0) - (held.Contains("a") ? 1 : 0);
			if (name == "Vertical") return (held.Contains("w") ? 1 : 0) - (held.Contains("s") ? 1 : 0);
			return axes.TryGetValue(name, out float value) ? value : 0;
		}
	}

	// The engine's part that the host drives: the scene's objects, frames, and the GUI calls of the
	// last frame.
	public static class Engine {
		public static List<GameObject> scene = new List<GameObject>();
		public static List<string> drawn = new List<string>();
		public static Action<int> build;
		internal static int load = -1;
		internal static List<(Object what, float when)> doomed = new List<(Object, float)>();
		private static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		private static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		// Builds scene index in place of the current one.
		public static void Load (int index) {
			foreach (GameObject g in scene.ToList()) Kill(g);
			scene.Clear();
			doomed.Clear();
			touching.Clear();
			load = -1;
			build(index);
		}

		// Keeps a template out of the scene, for Instantiate to copy.
		public static GameObject Prefab (GameObject g) {
			scene.Remove(g);
			return g;
		}

		internal static void Draw (string call, Rect position, string text) { drawn.Add(call + " " + position + " " + text); }

		internal static IEnumerable<Collider> Colliders () {
			return scene.SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled);
		}

		internal static void Call (Component c, string method, params object[] args) {
			// GetMethod finds only public methods, so a private Update or Start is never called
			// here, unlike Unity, which calls these messages whatever their access.
			if (!methods.TryGetValue((c.GetType(), method), out MethodInfo m)) methods[(c.GetType(), method)] = m = c.GetType().GetMethod(method);
			if (m != null) m.Invoke(c, args);
		}

		/// <summary>
		/// Only the object itself is copied: Detach leaves the copy without children, unlike Unity,
		/// which clones the whole hierarchy, and each component is a shallow MemberwiseClone, so
		/// references to other components still point at the original's.
		/// </summary>
		internal static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			GameObject source = original as GameObject ?? ((Component) original).gameObject;
			GameObject copy = (GameObject) source.Copy();
			copy.components = source.components.Select(c => (Component) c.Copy()).ToList();
			foreach (Component c in copy.components) c.gameObject = copy;
			copy.transform = (Transform) copy.components[0];
			copy.transform.Detach();
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			scene.Add(copy);
			foreach (Component c in copy.components.ToList()) Call(c, "Awake");
			return original is GameObject ? copy : copy.components[source.components.IndexOf((Component) original)];
		}

		private static void Kill (GameObject g) {
			g.destroyed = true;
			foreach (Component c in g.components) c.destroyed = true;
			foreach (Transform child in g.transform.children.ToList()) Kill(child.gameObject);
			g.transform.parent = null;
			scene.Remove(g);
		}

		private static bool Runs (MonoBehaviour s) { return s.enabled && !s.destroyed; }

		// One frame of 0.02 s: Start, Update, LateUpdate, trigger enters, OnGUI, then the destroys
		// that are due and the level asked for. What was made during the frame runs from the next.
		public static void Frame () {
			Time.time += Time.deltaTime;
			HashSet<GameObject> present = new HashSet<GameObject>(scene);
			List<MonoBehaviour> scripts = scene.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
			foreach (MonoBehaviour s in scripts) {
				if (Runs(s) && !s.started) {
					s.started = true;
					Call(s, "Start");
				}
			}
			foreach (string method in new[] { "Update", "LateUpdate" }) {
				foreach (MonoBehaviour s in scripts) {
					if (Runs(s) && s.started) Call(s, method);
				}
			}
			// Triggers are checked after LateUpdate and need no Rigidbody, unlike Unity, which
			// sends OnTriggerEnter from its physics step before Update and only when a Rigidbody
			// is involved.
			List<Collider> live = Colliders().Where(c => present.Contains(c.gameObject)).ToList();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			foreach (Collider trigger in live.Where(c => c.isTrigger)) {
				foreach (Collider other in live.Where(c => !c.isTrigger && c.gameObject != trigger.gameObject && trigger.Overlaps(trigger.transform.position, trigger.half, c))) {
					now.Add((trigger, other));
					if (touching.Contains((trigger, other))) continue;
					foreach (MonoBehaviour s in trigger.gameObject.components.OfType<MonoBehaviour>().Where(Runs).ToList()) Call(s, "OnTriggerEnter", other);
				}
			}
			touching = now;
			drawn.Clear();
			foreach (MonoBehaviour s in scripts) {
				if (Runs(s) && s.started) Call(s, "OnGUI");
			}
			foreach ((Object what, float when) in doomed.Where(d => d.when <= Time.time).ToList()) {
				doomed.Remove((what, when));
				if (what is GameObject g) Kill(g);
				else if (what is Component c) {
					c.destroyed = true;
					c.gameObject.components.Remove(c);
				}
			}
			if (load >= 0) Load(load);
		}
	}
}
