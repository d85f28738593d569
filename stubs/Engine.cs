// Stand-in for the engine's own side, not the engine: scenes, frames, input, messages, invokes,
// assets and the IMGUI draw list. The example drives it; the game's scripts never call it.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public static class Engine {

		public class Drawing {
			public string kind, name;
			public Rect rect;
			public Color color;
			public float rotation;
		}

		public static System.Action<int> build;
		public static List<GameObject> objects = new List<GameObject>();
		public static Dictionary<string, Object> assets = new Dictionary<string, Object>();
		public static Dictionary<string, object> prefs = new Dictionary<string, object>();
		public static List<Drawing> drawn = new List<Drawing>();
		public static List<Touch> touches = new List<Touch>();
		public static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static Vector3 mouse;
		public static bool held, quit;
		internal static bool wasHeld;
		internal static Vector3 pressedAt;
		internal static float time;
		internal static int pendingLevel;
		internal static List<GameObject> doomed = new List<GameObject>();
		internal static List<(MonoBehaviour target, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();

		// Back to a fresh start: no scene, no assets, no saved prefs, no input.
		public static void Reset () {
			objects.Clear();
			assets.Clear();
			prefs.Clear();
			drawn.Clear();
			touches.Clear();
			keys.Clear();
			doomed.Clear();
			invokes.Clear();
			held = wasHeld = quit = false;
			time = 0;
			pendingLevel = -1;
			Time.timeScale = 1;
			AudioListener.volume = 1;
		}

		// A registered asset lives outside the scenes.
		public static void Register (string name, Object asset) {
			assets[name] = asset;
			if (asset is GameObject root) {
				foreach (var g in Tree(root)) {
					objects.Remove(g);
				}
			}
		}

		public static void Load (int index) {
			objects.Clear();
			invokes.Clear();
			pendingLevel = -1;
			pressedAt = new Vector3(-1, -1);
			Application.loadedLevel = index;
			Print("load scene " + index);
			build(index);
			foreach (var behaviour in Behaviours()) {
				// Awake reaches every behaviour in the scene, including disabled ones and those on
				// inactive objects, whereas Unity calls Awake on an inactive object only when it
				// is activated.
				behaviour.Call("Awake");
			}
		}

		public static void Frame () {
			time += Time.deltaTime;
			if (Input.GetMouseButtonDown(0)) {
				pressedAt = mouse;
			}
			Each(b => {
				if (!b.hasStarted) {
					b.hasStarted = true;
					b.Call("Start");
				}
			});
			Each(b => {
				if (b.hasStarted) {
					b.Call("Update");
				}
			});
			foreach (var invoke in invokes.Where(i => i.time <= time).ToList()) {
				invokes.Remove(invoke);
				if (objects.Contains(invoke.target.gameObject)) {
					invoke.target.Call(invoke.method);
				}
			}
			drawn.Clear();
			Each(b => {
				GUI.color = Color.white;
				GUI.matrix = Matrix4x4.identity;
				b.Call("OnGUI");
			});

			foreach (var g in doomed.SelectMany(Tree).ToList()) {
				objects.Remove(g);
			}
			doomed.Clear();
			wasHeld = held;
			keys.Clear();
			touches = touches.Where(t => t.phase < TouchPhase.Ended).Select(t => new Touch { fingerId = t.fingerId, position = t.position, phase = TouchPhase.Stationary }).ToList();
			if (pendingLevel >= 0) {
				Load(pendingLevel);
			}
		}

		public static void Print (string line) {
			System.Console.WriteLine(line);
		}

		public static IEnumerable<GameObject> Tree (GameObject root) {
			return new[] { root }.Concat(root.transform.children.SelectMany(c => Tree(c.gameObject)));
		}

		// GUI pixels, origin top left, from screen pixels, origin bottom left.
		public static Vector2 Gui (Vector3 screen) {
			return new Vector2(screen.x, Screen.height - screen.y);
		}

		internal static GameObject Copy (GameObject original, Transform parent) {
			var copy = new GameObject(original.name) { tag = original.tag, activeSelf = original.activeSelf };
			copy.transform.parent = parent;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localRotation = original.transform.localRotation;
			foreach (var component in original.GetComponents<Component>().Where(c => !(c is Transform))) {
				copy.Add(component.Clone());
			}
			foreach (var child in original.transform.children) {
				Copy(child.gameObject, copy.transform);
			}
			return copy;
		}

		internal static void Draw (string kind, string name, Rect rect) {
			var m = GUI.matrix.m;
			drawn.Add(new Drawing { kind = kind, name = name, rect = rect, color = GUI.color, rotation = (float) System.Math.Atan2(m.M12, m.M11) * Mathf.Rad2Deg });
		}

		static List<MonoBehaviour> Behaviours () {
			return objects.SelectMany(g => g.GetComponents<MonoBehaviour>()).ToList();
		}

		// Enabled behaviours of active objects still in the scene, checked as each one's turn comes.
		static void Each (System.Action<MonoBehaviour> call) {
			foreach (var b in Behaviours()) {
				if (b.enabled && b.gameObject.activeInHierarchy && objects.Contains(b.gameObject)) {
					call(b);
				}
			}
		}
	}
}
