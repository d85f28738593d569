// The example plays the engine's part: it builds the game's scenes in code with blank, named
// placeholder art and sounds, runs frames, and takes the README's commands on standard input.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program {

	/// <summary>
	/// True while game code runs (frames or a collision message), so the catch filter in Command
	/// lets its exceptions escape instead of reporting them as unreadable input.
	/// </summary>
	static bool inGame;

	public static void Main () {
		Start();
		string line;
		// Reading stops at end of input or once Application.Quit has set Engine.quit.
		while (!Engine.quit && (line = Console.ReadLine()) != null) {
			Command(line);
		}
	}

	// A fresh game at the splash: nothing saved, the assets registered, scene 0 loaded.
	public static void Start () {
		// Invariant culture makes the number parsing of commands and all printed numbers use a dot
		// as the decimal separator on any machine.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		inGame = false;
		Engine.Reset();
		// Must be set before Engine.Load below, which calls it to build each scene by index.
		Engine.build = Build;
		// The on-screen buttons, in GUI pixels, clear of the steering wheel and the menus' buttons.
		var buttons = new GameObject("Buttons");
		// Rects are written in GUI pixels and flipped into the screen pixels that pixelInset uses:
		// Acc at y 560, height 150 gets screen y 720 - 560 - 150 = 10.
		foreach (var (name, x, y, width, height) in new[] { ("Acc", 1130, 560, 140, 150), ("Brake", 1130, 400, 140, 120), ("Reverse", 1130, 260, 140, 120),
				("Water", 1130, 120, 140, 120), ("WaterActive", 1130, 120, 140, 120), ("Alarm", 1070, 10, 90, 90), ("AlarmActive", 1070, 10, 90, 90), ("Pause", 1180, 10, 90, 90) }) {
			Child(buttons, name).AddComponent<GUITexture>().pixelInset = Flip(new Rect(x, y, width, height));
		}
		// Register takes the tree back out of Engine.objects, so these objects live on as an asset
		// that a scene Load does not clear.
		Engine.Register("Buttons", buttons);
		Engine.Register("Blast", new GameObject("Blast"));
		foreach (var name in new[] { "bgM", "TruckHealth", "Gameplay", "stay3" }) {
			Engine.Register(name, new Texture2D { name = name });
		}
		foreach (var name in new[] { "Sounds/Click", "Sounds/Back" }) {
			Engine.Register(name, new AudioClip { name = name });
		}
		Engine.Load(0);
	}

	static void Build (int scene) {
		if (scene == 0) {
			var splash = new GameObject("Splash");
			splash.AddComponent<AudioSource>();
			Add<TapToContinue>(splash).skin = Skin("");
		} else if (scene == 1) {
			var menu = new GameObject("Menu");
			Sound(menu, "music");
			Add<MainMenuScript>(menu).mainMenuSkin = Skin("play,settings,moreGames,back,musicOn,musicOff,soundOn,soundOff,next,previous,start,,,,,,,,,,yes,no");
		} else {
			Level();
		}
		if (scene > 0) {
			var ads = new GameObject("Ads");
			var sdk = ads.AddComponent<InitializeSDK>();
			sdk.AdmobInter = "inter-unit";
			sdk.AdmobBanner = "banner-unit";
			var db = ads.AddComponent<DB>();
			db.DefaultLoad = 1;
			db.DefaultPause = 1;
			db.DefaultGameOver = 2;
			db.DefaultLevelClear = 3;
			db.DefaultReward = 4;
			var caller = ads.AddComponent<AdCallerScript>();
			caller.launchAd = true;
			caller.displayBanner = true;
			caller.intendedAdPosition = AdPosition.Bottom;
			ads.AddComponent<AdSCallerScript>();
		}
	}

	// A level: the truck at the origin, the fire 40 units ahead, the intro camera's path behind.
	static void Level () {
		var truck = new GameObject("Truck");
		Sound(truck, "engine");
		truck.AddComponent<Rigidbody>();
		var car = Add<CanControlScript>(truck);
		car.skin = Skin("resume,,rewardYes,rewardNo,,,,,,menu,restart,next");
		// Blast was registered in Start as a GameObject outside the scene, so the cast holds on
		// every level load.
		car.blastEff = (GameObject) Engine.assets["Blast"];
		car.GoalTimer = 90;
		car.ReverseTopSpeed = -20;
		var wheels = new WheelCollider[4];
		var shapes = new Transform[4];
		string[] names = { "FL", "FR", "RL", "RR" };
		// Index 0 to 3 follows FL, FR, RL, RR, the order the tuple assignments below rely on.
		for (int i = 0; i < 4; i++) {
			wheels[i] = Child(truck, names[i] + "Collider").AddComponent<WheelCollider>();
			wheels[i].radius = 0.5f;
			shapes[i] = Child(truck, names[i] + "Wheel").transform;
		}
		(car.FL, car.FR, car.RL, car.RR) = (wheels[0], wheels[1], wheels[2], wheels[3]);
		(car.FL_Transform, car.FR_Transform, car.RL_Transform, car.RR_Transform) = (shapes[0], shapes[1], shapes[2], shapes[3]);
		// The cannon sits 2 up and 3 ahead of the truck, about 37 units from the fire at z 40;
		// with FireScript's default reach of 20 it is in reach once (37 - z)² + 4 ≤ 400, that is
		// from truck z ≈ 17.1.
		car.waterFall = Child(truck, "WaterCannon", 0, 2, 3);
		car.waterFall.AddComponent<ParticleEmitter>();
		Sound(car.waterFall, "water");
		car.alarm = Child(truck, "Siren");
		Sound(car.alarm, "siren");
		car.Timertxt = new GameObject("Timer").AddComponent<Text>();

		car.firePlace = new GameObject("Fire");
		car.firePlace.transform.position = new Vector3(0, 0, 40);
		car.firePlace.AddComponent<FireScript>().truck = car;

		var path = new GameObject("CameraPath");
		var intro = new GameObject("IntroCam");
		var startCam = intro.AddComponent<StartCamCtrl>();
		// The path's children in creation order, StartPos, Turn, EndPos, are the points the
		// interpolator follows; at the default duration of 4 and 60 frames a second, each of the
		// two segments takes 120 frames.
		startCam.startPos = Child(path, "StartPos", 0, 20, -40).transform;
		Child(path, "Turn", 30, 15, -20);
		startCam.endPos = Child(path, "EndPos", 0, 6, -12).transform;
		intro.AddComponent<SplineController>().path = path.transform;
		intro.AddComponent<SplineInterpolator>();
		intro.AddComponent<Camera>();
		startCam.gameCam = new GameObject("GameCam").AddComponent<Camera>();
		startCam.gameCam.enabled = false;

		var arrow = Add<ArrowDirection>(new GameObject("Arrow"));
		arrow.transform.position = new Vector3(0, 4, 0);
		arrow.target = new[] { car.firePlace.transform };
		arrow.rotationSpeed = 2;
		Add<UVScroller>(new GameObject("Scroller"));
	}

	// Adds a script and gives each of its empty texture and sound fields a blank placeholder named after the field.
	static T Add<T> (GameObject g) where T : MonoBehaviour, new() {
		// Only public fields are scanned; fields already set, and arrays such as Texture[], are
		// left as they are.
		var script = g.AddComponent<T>();
		foreach (var field in typeof(T).GetFields()) {
			if (field.GetValue(script) == null && (typeof(Texture).IsAssignableFrom(field.FieldType) || field.FieldType == typeof(AudioClip))) {
				var art = (Object) Activator.CreateInstance(field.FieldType);
				art.name = field.Name;
				field.SetValue(script, art);
			}
		}
		return script;
	}

	static GUISkin Skin (string styles) {
		// Split keeps empty entries, so each name stays at its comma position: "resume,,rewardYes"
		// gives resume at 0, an unnamed style at 1 and rewardYes at 2.
		return new GUISkin { name = "skin", customStyles = styles.Split(',').Select(s => new GUIStyle { name = s }).ToArray() };
	}

	static void Sound (GameObject g, string clip) {
		g.AddComponent<AudioSource>().clip = new AudioClip { name = clip };
	}

	static GameObject Child (GameObject parent, string name, float x = 0, float y = 0, float z = 0) {
		var child = new GameObject(name);
		// The parent is set first so the coordinates given are an offset from it.
		child.transform.parent = parent.transform;
		child.transform.localPosition = new Vector3(x, y, z);
		return child;
	}

	// Between GUI pixels (origin top left) and screen pixels (origin bottom left), either way.
	static Rect Flip (Rect r) {
		// The flip is its own inverse: y 10, height 90 gives 720 - 10 - 90 = 620, and 620 gives
		// back 10.
		return new Rect(r.x, Screen.height - r.y - r.height, r.width, r.height);
	}

	public static void Command (string line) {
		var a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		try {
			switch (a.Length == 0 ? "" : a[0]) {
			case "":
				break;
			case "frames":
				Frames(a.Length > 1 ? int.Parse(a[1]) : 1);
				break;
			case "mouse":
				Engine.mouse = Point(a[1], a[2]);
				break;
			case "down":
			case "up":
				// Only the held state changes; Input reports a press or release by comparing it
				// with the previous frame's state during the next Frame.
				Engine.held = a[0] == "down";
				break;
			case "click":
				// One frame with the button held, then one released at the same point, which is
				// what GUI.Button needs to report a click.
				Engine.mouse = Point(a[1], a[2]);
				Engine.held = true;
				Frames(1);
				Engine.held = false;
				Frames(1);
				break;
			case "touch":
				var touch = new Touch { fingerId = int.Parse(a[1]), phase = Enum.Parse<TouchPhase>(a[2], true), position = Point(a[3], a[4]) };
				// A finger has at most one touch; a new report for it replaces the old one.
				Engine.touches.RemoveAll(t => t.fingerId == touch.fingerId);
				Engine.touches.Add(touch);
				break;
			case "key":
				// Engine.Frame clears keys afterwards, so a key counts for the next frame only.
				Engine.keys.Add(Enum.Parse<KeyCode>(a[1], true));
				break;
			case "place":
				Find(a[1]).transform.position = new Vector3(float.Parse(a[2]), float.Parse(a[3]), float.Parse(a[4]));
				break;
			case "rpm":
				float rpm = float.Parse(a[1]);
				// Sets rpm on every wheel collider in the scene, not only the truck's.
				foreach (var wheel in Engine.objects.SelectMany(g => g.GetComponents<WheelCollider>())) {
					wheel.rpm = rpm;
				}
				break;
			case "collide":
				var target = Find(a[1]);
				var other = new GameObject("other") { tag = a[2] };
				// The constructor added it to the scene; removing it keeps it out of frames, while
				// the collision still carries it.
				Engine.objects.Remove(other);
				inGame = true;
				target.SendMessage("OnCollisionEnter", new Collision { gameObject = other });
				inGame = false;
				break;
			case "show":
				// Shows what the last frame's OnGUI drew, since Frame clears and refills this
				// list; colour appears only when not white and rotation only when not zero.
				foreach (var d in Engine.drawn) {
					Console.WriteLine(d.kind + " " + d.name.Replace('\n', ' ') + " " + Pixels(d.rect) + (d.color.Equals(Color.white) ? "" : " color " + d.color) + (d.rotation == 0 ? "" : " turned " + d.rotation.ToString("0.#")));
				}
				foreach (var texture in Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<GUITexture>())) {
					Console.WriteLine("guitexture " + texture.gameObject.name + " " + Pixels(Flip(texture.pixelInset)));
				}
				break;
			case "inspect":
				var shown = Find(a[1]);
				Console.WriteLine(shown.name + ": " + (shown.activeInHierarchy ? "active" : "inactive") + ", position " + shown.transform.position + ", rotation " + shown.transform.rotation);
				foreach (var c in shown.GetComponents<Component>().Where(c => !(c is Transform))) {
					// Only fields declared by Component subclasses, which leaves out name and
					// gameObject.
					var fields = c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static).Where(f => f.DeclaringType.IsSubclassOf(typeof(Component)));
					Console.WriteLine("  " + c.GetType().Name + ": " + string.Join(", ", fields.Select(f => f.Name + "=" + Value(f.GetValue(c)))));
				}
				break;
			case "prefs":
				foreach (var pref in Engine.prefs.OrderBy(p => p.Key)) {
					Console.WriteLine(pref.Key + " = " + pref.Value);
				}
				break;
			default:
				Console.WriteLine("unknown command: " + line);
				break;
			}
		} catch (Exception) when (!inGame) {
			Console.WriteLine("can't read: " + line);
		}
	}

	static void Frames (int count) {
		inGame = true;
		for (int i = 0; i < count && !Engine.quit; i++) {
			Engine.Frame();
		}
		inGame = false;
	}

	static Vector3 Point (string x, string y) {
		// The flip is symmetric, so command coordinates in GUI pixels become screen pixels: mouse
		// 100 20 sets (100, 700).
		return Engine.Gui(new Vector3(float.Parse(x), float.Parse(y)));
	}

	static GameObject Find (string name) {
		// Takes the first object of that name in the scene; registered assets are not found.
		return Engine.objects.FirstOrDefault(g => g.name == name) ?? throw new ArgumentException("no object " + name);
	}

	static string Pixels (Rect r) {
		return r.x.ToString("0") + "," + r.y.ToString("0") + " " + r.width.ToString("0") + "x" + r.height.ToString("0");
	}

	static string Value (object value) {
		// Components print as their object's name, arrays element by element, other engine objects
		// by name, and null as none.
		if (value is Component component) {
			return component.gameObject.name;
		}
		if (value is Array array) {
			return "[" + string.Join(", ", array.Cast<object>().Select(Value)) + "]";
		}
		return value is Object asset ? asset.name : value?.ToString() ?? "none";
	}
}
