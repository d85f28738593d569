// Stand-in for the engine's UnityEngine API (Unity 4 era), not the engine: only the members that the
// game's scripts, the camera-path stand-ins and the example call. Engine.cs plays the engine's part.
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine {

	public class Object {
		public string name;

		/// <summary>
		/// Only a GameObject can be copied here; any other Object fails the cast, whereas Unity's
		/// Instantiate also takes components and assets.
		/// </summary>
		public static Object Instantiate (Object original) {
			return Engine.Copy((GameObject) original, null);
		}

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			var copy = Engine.Copy((GameObject) original, null);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		/// <summary>
		/// Only a GameObject can be destroyed here; passing a component fails the cast, whereas
		/// Unity's Destroy removes just that component.
		/// </summary>
		public static void Destroy (Object obj) {
			Engine.doomed.Add((GameObject) obj);
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public ParticleEmitter particleEmitter { get { return gameObject.particleEmitter; } }

		public T GetComponent<T> () where T : Component {
			return gameObject.GetComponent<T>();
		}

		public T GetComponentInChildren<T> () where T : Component {
			return Engine.Tree(gameObject).Where(g => g.activeInHierarchy).Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);
		}

		/// <summary>
		/// A shallow copy: references to objects inside the original still point there, whereas
		/// Unity's Instantiate redirects them to the matching copies.
		/// </summary>
		internal Component Clone () {
			return (Component) MemberwiseClone();
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool hasStarted;

		public void Invoke (string methodName, float time) {
			Engine.invokes.Add((this, methodName, Engine.time + time));
		}

		public static void print (object message) {
			Debug.Log(message);
		}

		// Messages may be private, as in the scripts; a behaviour without the method ignores it.
		internal void Call (string message, params object[] args) {
			var method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null) {
				method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : args, null);
			}
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform;
		internal bool activeSelf = true;
		readonly System.Collections.Generic.List<Component> components = new System.Collections.Generic.List<Component>();

		// As in the engine, a new object belongs to the scene that is loaded.
		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }

		public void SetActive (bool value) {
			activeSelf = value;
		}

		/// <summary>
		/// Unity calls Awake as soon as a component is added; here Awake comes only from
		/// Engine.Load.
		/// </summary>
		public T AddComponent<T> () where T : Component, new() {
			return (T) Add(new T());
		}

		internal Component Add (Component component) {
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T> () where T : Component {
			return components.OfType<T>().FirstOrDefault();
		}

		public T[] GetComponents<T> () where T : Component {
			return components.OfType<T>().ToArray();
		}

		/// <summary>
		/// A message no behaviour answers is dropped silently, where Unity's default SendMessage
		/// options log an error.
		/// </summary>
		public void SendMessage (string methodName, object value) {
			foreach (var behaviour in GetComponents<MonoBehaviour>()) {
				behaviour.Call(methodName, value);
			}
		}
	}

	public class Transform : Component {
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		Transform parentTransform;
		internal System.Collections.Generic.List<Transform> children = new System.Collections.Generic.List<Transform>();

		public Transform parent {
			get { return parentTransform; }
			// localPosition is kept, so the world position moves with the new parent; Unity's
			// parent setter keeps the world position instead.
			set {
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}

		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
			set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
		}

		public Quaternion rotation {
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
		}

		public Vector3 localEulerAngles {
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler(value.x, value.y, value.z); }
		}

		public Vector3 up { get { return rotation * Vector3.up; } }
		public int childCount { get { return children.Count; } }

		public Transform GetChild (int index) {
			return children[index];
		}

		/// <summary>
		/// Direct children by name only; Unity also takes a path such as a/b.
		/// </summary>
		public Transform FindChild (string name) {
			return children.FirstOrDefault(c => c.gameObject.name == name);
		}

		public void Rotate (Vector3 eulerAngles) {
			Rotate(eulerAngles.x, eulerAngles.y, eulerAngles.z);
		}

		public void Rotate (float xAngle, float yAngle, float zAngle) {
			localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
		}
	}

	public struct Vector2 {
		public float x, y;

		public Vector2 (float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero { get { return new Vector2(0, 0); } }
		public static Vector2 up { get { return new Vector2(0, 1); } }

		public static float Angle (Vector2 from, Vector2 to) {
			double lengths = System.Math.Sqrt((from.x * from.x + from.y * from.y) * (to.x * to.x + to.y * to.y));
			if (lengths < 1e-15) {
				return 0;
			}
			return (float) (System.Math.Acos(System.Math.Clamp((from.x * to.x + from.y * to.y) / lengths, -1, 1)) * Mathf.Rad2Deg);
		}

		public static float Distance (Vector2 a, Vector2 b) {
			return N.Vector2.Distance(new N.Vector2(a.x, a.y), new N.Vector2(b.x, b.y));
		}

		public static Vector2 operator + (Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
		public static Vector2 operator - (Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }

		public override string ToString () {
			return string.Format("({0:0.00}, {1:0.00})", x, y);
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public Vector3 (float x, float y) : this(x, y, 0) { }
		internal Vector3 (N.Vector3 v) : this(v.X, v.Y, v.Z) { }
		internal N.Vector3 n { get { return new N.Vector3(x, y, z); } }

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }

		public static float Distance (Vector3 a, Vector3 b) {
			return N.Vector3.Distance(a.n, b.n);
		}

		public static Vector3 Lerp (Vector3 a, Vector3 b, float t) {
			return new Vector3(N.Vector3.Lerp(a.n, b.n, Mathf.Clamp01(t)));
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3(a.n + b.n); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3(a.n - b.n); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3(a.n * d); }
		public static implicit operator Vector2 (Vector3 v) { return new Vector2(v.x, v.y); }
		public static implicit operator Vector3 (Vector2 v) { return new Vector3(v.x, v.y, 0); }

		public override string ToString () {
			return string.Format("({0:0.00}, {1:0.00}, {2:0.00})", x, y, z);
		}
	}

	public struct Quaternion {
		N.Quaternion q;

		Quaternion (N.Quaternion q) {
			this.q = q;
		}

		public static Quaternion identity { get { return new Quaternion(N.Quaternion.Identity); } }

		// Z first, then X, then Y, as the engine turns Euler angles.
		public static Quaternion Euler (float x, float y, float z) {
			return new Quaternion(N.Quaternion.CreateFromYawPitchRoll(y * Mathf.Deg2Rad, x * Mathf.Deg2Rad, z * Mathf.Deg2Rad));
		}

		public static Quaternion Inverse (Quaternion rotation) {
			return new Quaternion(N.Quaternion.Inverse(rotation.q));
		}

		public static Quaternion Slerp (Quaternion a, Quaternion b, float t) {
			return new Quaternion(N.Quaternion.Slerp(a.q, b.q, Mathf.Clamp01(t)));
		}

		// Forward becomes the z axis, with the y axis as near world up as it can be.
		public static Quaternion LookRotation (Vector3 forward) {
			var z = N.Vector3.Normalize(forward.n);
			var x = N.Vector3.Normalize(N.Vector3.Cross(N.Vector3.UnitY, z));
			var y = N.Vector3.Cross(z, x);
			return new Quaternion(N.Quaternion.CreateFromRotationMatrix(new N.Matrix4x4(x.X, x.Y, x.Z, 0, y.X, y.Y, y.Z, 0, z.X, z.Y, z.Z, 0, 0, 0, 0, 1)));
		}

		public Vector3 eulerAngles {
			get {
				float pitch = (float) System.Math.Asin(System.Math.Clamp(2 * (q.W * q.X - q.Y * q.Z), -1, 1));
				float yaw = (float) System.Math.Atan2(2 * (q.X * q.Z + q.W * q.Y), 1 - 2 * (q.X * q.X + q.Y * q.Y));
				float roll = (float) System.Math.Atan2(2 * (q.X * q.Y + q.W * q.Z), 1 - 2 * (q.X * q.X + q.Z * q.Z));
				return new Vector3(Degrees(pitch), Degrees(yaw), Degrees(roll));
			}
		}

		static float Degrees (float radians) {
			float degrees = radians * Mathf.Rad2Deg % 360;
			return degrees < 0 ? degrees + 360 : degrees;
		}

		public static Quaternion operator * (Quaternion a, Quaternion b) { return new Quaternion(a.q * b.q); }
		public static Vector3 operator * (Quaternion rotation, Vector3 point) { return new Vector3(N.Vector3.Transform(point.n, rotation.q)); }

		public override string ToString () {
			return eulerAngles.ToString();
		}
	}

	// Only the 2D part that GUI.matrix needs.
	public struct Matrix4x4 {
		internal N.Matrix4x4 m;
		public static Matrix4x4 identity { get { return new Matrix4x4 { m = N.Matrix4x4.Identity }; } }
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect (float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public float xMin { get { return x; } }
		public float xMax { get { return x + width; } }
		public float yMin { get { return y; } }
		public float yMax { get { return y + height; } }
		public Vector2 center { get { return new Vector2(x + width / 2, y + height / 2); } }

		public bool Contains (Vector2 point) {
			return point.x >= xMin && point.x < xMax && point.y >= yMin && point.y < yMax;
		}
	}

	public struct Color {
		public float r, g, b, a;

		public Color (float r, float g, float b, float a = 1) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white { get { return new Color(1, 1, 1); } }

		public override string ToString () {
			return string.Format("({0:0.00}, {1:0.00}, {2:0.00}, {3:0.00})", r, g, b, a);
		}
	}

	public static class Mathf {
		public const float Deg2Rad = (float) System.Math.PI / 180;
		public const float Rad2Deg = 180 / (float) System.Math.PI;

		public static float Lerp (float a, float b, float t) { return a + (b - a) * Clamp01(t); }
		public static float Clamp01 (float value) { return System.Math.Clamp(value, 0, 1); }
		public static float Abs (float f) { return System.Math.Abs(f); }
		public static float Min (float a, float b) { return System.Math.Min(a, b); }
		public static float Round (float f) { return (float) System.Math.Round(f); }
		/// <summary>
		/// A fixed tolerance of 1e-6, while Unity scales its tolerance with the size of the values.
		/// </summary>
		public static bool Approximately (float a, float b) { return Abs(b - a) < 1e-6f; }
	}

	public static class Time {
		public static float timeScale = 1;
		public static float fixedDeltaTime = 0.02f;
		/// <summary>
		/// A fixed 1/60 second per frame at timeScale 1, not Unity's measured frame time.
		/// </summary>
		public static float deltaTime { get { return timeScale / 60; } }
	}

	public static class Screen {
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}

	public enum KeyCode { Escape, Space }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch {
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input {
		public static Vector3 mousePosition { get { return Engine.mouse; } }
		public static Touch[] touches { get { return Engine.touches.ToArray(); } }
		public static int touchCount { get { return Engine.touches.Count; } }
		public static bool anyKeyDown { get { return Engine.keys.Count > 0 || GetMouseButtonDown(0); } }

		/// <summary>
		/// True only in the frame after a key command, since Engine.Frame clears keys; Unity's
		/// GetKey stays true while the key is held.
		/// </summary>
		public static bool GetKey (KeyCode key) { return Engine.keys.Contains(key); }
		public static bool GetMouseButton (int button) { return button == 0 && Engine.held; }
		public static bool GetMouseButtonDown (int button) { return GetMouseButton(button) && !Engine.wasHeld; }
		public static bool GetMouseButtonUp (int button) { return button == 0 && !Engine.held && Engine.wasHeld; }
	}

	public static class Application {
		public static int loadedLevel;

		public static void LoadLevel (int index) {
			Engine.pendingLevel = index;
		}

		/// <summary>
		/// Prints the URL instead of opening it.
		/// </summary>
		public static void OpenURL (string url) {
			Engine.Print("open URL " + url);
		}

		public static void Quit () {
			Engine.Print("quit");
			Engine.quit = true;
		}
	}

	public static class PlayerPrefs {
		public static int GetInt (string key) { return Engine.prefs.TryGetValue(key, out var value) && value is int i ? i : 0; }
		public static string GetString (string key) { return Engine.prefs.TryGetValue(key, out var value) && value is string s ? s : ""; }
		/// <summary>
		/// Kept in memory only and cleared by Engine.Reset, where Unity stores prefs between runs.
		/// </summary>
		public static void SetInt (string key, int value) { Engine.prefs[key] = value; }
		public static void SetString (string key, string value) { Engine.prefs[key] = value; }
		public static bool HasKey (string key) { return Engine.prefs.ContainsKey(key); }
	}

	public static class Resources {
		/// <summary>
		/// The type argument is ignored, where Unity returns only an asset of that type.
		/// </summary>
		public static Object Load (string path, System.Type systemTypeInstance) {
			Engine.assets.TryGetValue(path, out var asset);
			return asset;
		}
	}

	public static class Debug {
		public static void Log (object message) {
			Engine.Print(System.Convert.ToString(message));
		}
	}

	public class AudioClip : Object { }
	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class Camera : Behaviour { }

	public static class AudioListener {
		public static float volume = 1;
	}

	// Prints what it plays and stops; "(silent)" when muted or the listener's volume is 0.
	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float pitch = 1;
		/// <summary>
		/// isPlaying stays true until Stop, whereas Unity's turns false when a clip finishes.
		/// </summary>
		public bool mute, isPlaying;

		public void Play () {
			isPlaying = true;
			Say("plays " + clip.name);
		}

		public void PlayOneShot (AudioClip clip) {
			Say("plays " + clip.name + " once");
		}

		public void Stop () {
			if (isPlaying) {
				Say("stops " + clip.name);
			}
			isPlaying = false;
		}

		void Say (string what) {
			Engine.Print("sound: " + gameObject.name + " " + what + (mute || AudioListener.volume == 0 ? " (silent)" : ""));
		}
	}

	public class GUIStyle {
		public string name;
		public int fontSize;
	}

	public class GUISkin : Object {
		public GUIStyle label = new GUIStyle();
		public GUIStyle[] customStyles;
	}

	// Its pixel rect is in screen pixels, origin bottom left.
	public class GUITexture : Behaviour {
		public Rect pixelInset;

		/// <summary>
		/// Only pixelInset counts; Unity also places the texture by its transform position.
		/// </summary>
		public bool HitTest (Vector3 screenPosition) {
			return pixelInset.Contains(screenPosition);
		}
	}

	// Draws go to Engine.drawn; positions are GUI pixels, origin top left.
	public static class GUI {
		public static Color color = Color.white;
		public static Matrix4x4 matrix = Matrix4x4.identity;
		public static GUISkin skin;
		public static int depth;

		public static void DrawTexture (Rect position, Texture image) {
			Engine.Draw("texture", image.name, position);
		}

		public static void Label (Rect position, string text, GUIStyle style) {
			Engine.Draw("label", text, position);
		}

		// True when mouse button 0 is released inside the button after it was pressed there.
		public static bool Button (Rect position, string text, GUIStyle style) {
			Engine.Draw("button", style.name, position);
			return Input.GetMouseButtonUp(0) && position.Contains(Engine.Gui(Engine.mouse)) && position.Contains(Engine.Gui(Engine.pressedAt));
		}
	}

	public static class GUIUtility {
		public static void RotateAroundPivot (float angle, Vector2 pivotPoint) {
			GUI.matrix = new Matrix4x4 { m = GUI.matrix.m * N.Matrix4x4.CreateRotationZ(angle * Mathf.Deg2Rad, new N.Vector3(pivotPoint.x, pivotPoint.y, 0)) };
		}
	}

	// No physics: the example sets rpm, and the scripts' torques and forces are kept.
	public class Rigidbody : Component {
		public Vector3 centerOfMass, force;

		public void AddForce (Vector3 addedForce) {
			force = force + addedForce;
		}
	}

	public class ParticleEmitter : Component {
		public bool emit;
	}

	public class Collider : Component { }

	public class WheelCollider : Collider {
		public float motorTorque, brakeTorque, steerAngle, rpm, radius;
	}

	public class Collision {
		public GameObject gameObject;
	}
}

namespace UnityEngine.UI {

	public class Text : Behaviour {
		public string text;
	}
}
