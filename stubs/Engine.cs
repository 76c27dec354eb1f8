// Stand-in for the Unity engine, which can't be had here: only the members that src/ and example/
// call, plus Engine, the frame step that does the engine's work the scripts rest on (object life,
// Awake/Start/Update, coroutines, delayed Destroy, Instantiate and scene loading).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SocialPlatforms;

namespace UnityEngine {

	public static class Engine {
		public static List<(string name, Action build)> scenes = new ();
		internal static List<GameObject> objects = new ();
		internal static float now;
		static List<(MonoBehaviour owner, IEnumerator routine, float at)> routines = new ();
		internal static List<(GameObject obj, float at)> destroys = new ();

		// The active objects of the scene; a prefab is not among them.
		public static List<GameObject> Live => objects.Where (g => g.activeInHierarchy).ToList ();

		// Takes an object and its children out of the scene, to be kept as a prefab.
		public static GameObject Prefab (GameObject g) {
			objects.Remove (g);
			foreach (var c in g.transform.children) Prefab (c.gameObject);
			return g;
		}

		public static void Frame (float dt) {
			Time.deltaTime = dt;
			now += dt;
			var live = Live;
			live.ForEach (Wake);
			foreach (var g in live) foreach (var c in g.components.ToArray ()) if (!c.started && g.activeInHierarchy) {
				c.started = true;
				Call (c, "Start");
			}
			// Runs Update on every started component of an active object even when its enabled
			// flag is off, unlike Unity, which skips disabled behaviours.
			foreach (var g in live) foreach (var c in g.components.ToArray ()) if (c.started && g.activeInHierarchy) Call (c, "Update");
			foreach (var r in routines.ToArray ()) if (r.at <= now + 1e-4f && routines.Remove (r)) Run (r.owner, r.routine);
			foreach (var d in destroys.ToArray ()) if (d.at <= now + 1e-4f && destroys.Remove (d)) Object.Destroy (d.obj);
		}

		internal static void Wake (GameObject g) {
			foreach (var c in g.components.ToArray ()) if (!c.awoken && g.activeInHierarchy) {
				c.awoken = true;
				Call (c, "Awake");
			}
		}

		// Calls a script's own method by name, as the engine does; an error is logged and play goes on.
		internal static bool Call (Component c, string method, object arg = null) {
			var m = c.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null) return false;
			var p = m.GetParameters ();
			try {
				m.Invoke (c, p.Length == 0 ? null : new[] { arg is string s ? Convert.ChangeType (s, p[0].ParameterType, CultureInfo.InvariantCulture) : arg });
			} catch (TargetInvocationException e) {
				Debug.Log (e.InnerException);
			}
			return true;
		}

		internal static void Run (MonoBehaviour owner, IEnumerator routine) {
			if (!owner.gameObject.gone && routine.MoveNext ()) routines.Add ((owner, routine, now + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
		}

		internal static void Clear () {
			foreach (var g in objects.ToArray ()) Object.Destroy (g);
			routines.Clear ();
			destroys.Clear ();
		}

		internal static GameObject Copy (GameObject s, Transform parent, Vector3 shift, List<(Component from, Component to)> pairs) {
			var g = new GameObject (s.name) { tag = s.tag, active = s.active };
			pairs.Add ((s.transform, g.transform));
			g.transform.position = s.transform.position + shift;
			g.transform.rotation = s.transform.rotation;
			g.transform.SetParent (parent);
			foreach (var c in s.components.Skip (1)) {
				var n = (Component)Activator.CreateInstance (c.GetType ());
				n.gameObject = g;
				g.components.Add (n);
				pairs.Add ((c, n));
			}
			foreach (var c in s.transform.children.ToArray ()) Copy (c.gameObject, g.transform, shift, pairs);
			return g;
		}
	}

	public class Object {
		public string name;

		// Copies the whole object with its children and components; references to the original's own
		// parts point at the copy's.
		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object {
			var s = (GameObject)(Object)original;
			var pairs = new List<(Component from, Component to)> ();
			var g = Engine.Copy (s, null, position - s.transform.position, pairs);
			var map = new Dictionary<object, object> ();
			foreach (var (from, to) in pairs) (map[from], map[from.gameObject]) = (to, to.gameObject);
			foreach (var (from, to) in pairs.Where (p => !(p.from is Transform))) for (var t = from.GetType (); t != typeof (Component); t = t.BaseType) foreach (var f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
				var v = f.GetValue (from);
				f.SetValue (to, v != null && map.TryGetValue (v, out var m) ? m : v);
			}
			g.name = s.name + "(Clone)";
			g.transform.rotation = rotation;
			foreach (var p in pairs) Engine.Wake (p.to.gameObject);
			return (T)(Object)g;
		}

		/// <summary>
		/// With no delay the object leaves the scene at once, where Unity waits for the end of the
		/// frame. Anything but a GameObject fails the cast here, while Unity removes just that
		/// component.
		/// </summary>
		public static void Destroy (Object obj, float t = 0) {
			if (t > 0) {
				Engine.destroys.Add (((GameObject)obj, Engine.now + t));
				return;
			}
			var g = (GameObject)obj;
			g.gone = true;
			Engine.objects.Remove (g);
			foreach (var c in g.transform.children) Destroy (c.gameObject);
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		internal bool active = true, gone;
		internal List<Component> components = new ();
		public Transform transform;

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public bool activeSelf => active;
		public bool activeInHierarchy => active && !gone && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		/// <summary>
		/// Only sets the flag, so Awake of a newly active object waits for the next Frame, where
		/// Unity runs it during SetActive.
		/// </summary>
		public void SetActive (bool value) => active = value;
		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();

		public T AddComponent<T> () where T : Component, new () {
			var c = new T { gameObject = this };
			components.Add (c);
			return c;
		}

		/// <summary>
		/// An unknown tag gives null here, unlike Unity, which throws for a tag that is not
		/// defined.
		/// </summary>
		public static GameObject FindGameObjectWithTag (string tag) => Engine.Live.FirstOrDefault (g => g.tag == tag);
		public static GameObject Find (string name) => Engine.Live.FirstOrDefault (g => g.name == name);

		// Calls the method on this object and on each parent that has it; a string value is converted
		// to the method's parameter type.
		public void SendMessageUpwards (string method, object value) {
			var found = false;
			for (var t = transform; t != null; t = t.parent) foreach (var c in t.gameObject.components.ToArray ()) found |= Engine.Call (c, method, value);
			// Throws when no component has the method, where Unity only logs an error and goes on.
			if (!found) throw new MissingMethodException ("SendMessage " + method + " has no receiver");
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		internal bool awoken, started;
		public Transform transform => gameObject.transform;
		public T GetComponent<T> () => gameObject.GetComponent<T> ();
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		public void StartCoroutine (IEnumerator routine) => Engine.Run (this, routine);
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation;
		public Transform parent { get; private set; }
		internal List<Transform> children = new ();

		public void SetParent (Transform p) {
			parent?.children.Remove (this);
			parent = p;
			p?.children.Add (this);
		}

		/// <summary>
		/// Moves along world axes and ignores rotation, while Unity's Translate defaults to the
		/// object's own axes.
		/// </summary>
		public void Translate (float x, float y, float z) => position += new Vector3 (x, y, z);
		public void Rotate (float x, float y, float z) => rotation = new Quaternion { x = rotation.x + x, y = rotation.y + y, z = rotation.z + z };
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);
		public static Vector3 operator + (Vector3 a, Vector3 b) => new (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new (a.x - b.x, a.y - b.y, a.z - b.z);
		public override string ToString () => string.Format (CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", x, y, z);
	}

	public struct Vector2 {
		public float x, y;
		public Vector2 (float x, float y) => (this.x, this.y) = (x, y);
	}

	// Keeps Euler angles in degrees, all that the scripts turn.
	public struct Quaternion {
		public float x, y, z;
		public static Quaternion identity => default;
	}

	public static class Time {
		public static float deltaTime;
	}

	public static class Random {
		static System.Random random = new ();
		public static int Range (int min, int max) => random.Next (min, max);
	}

	public static class Debug {
		public static void Log (object message) => Console.Error.WriteLine (message);
	}

	public class HeaderAttribute : Attribute {
		public HeaderAttribute (string header) { }
	}

	public class SpaceAttribute : Attribute {
		public SpaceAttribute (float height) { }
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds (float seconds) => this.seconds = seconds;
	}

	/// <summary>
	/// No physics runs here, so triggers come only from the hit command.
	/// </summary>
	public class Collider2D : Component { }

	public class Sprite : Object { }

	public class Material {
		public Vector2 mainTextureOffset;
		/// <summary>
		/// Ignores the property name and always sets the main offset, unlike Unity, which sets the
		/// named texture property.
		/// </summary>
		public void SetTextureOffset (string property, Vector2 offset) => mainTextureOffset = offset;
	}

	public class Renderer : Component {
		public Material material = new ();
	}

	// A silent clip: only its length counts.
	public class AudioClip : Object {
		public float length;
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		float end = -1;
		public bool isPlaying => Engine.now < end;
		public void Play () => end = clip == null ? -1 : Engine.now + clip.length;
		public void Stop () => end = -1;
	}

	public class AudioListener : Behaviour { }

	// Kept in PlayerPrefs.txt in the folder that the game is started from, written by Save.
	public static class PlayerPrefs {
		const string file = "PlayerPrefs.txt";
		static Dictionary<string, string> keys = File.Exists (file) ? File.ReadAllLines (file).Select (l => l.Split ('\t')).ToDictionary (p => p[0], p => p[1]) : new ();
		public static bool HasKey (string key) => keys.ContainsKey (key);
		public static int GetInt (string key) => keys.TryGetValue (key, out var v) && int.TryParse (v, out var i) ? i : 0;
		public static void SetInt (string key, int value) => keys[key] = value.ToString ();
		public static void SetString (string key, string value) => keys[key] = value;
		public static void DeleteAll () => keys.Clear ();
		public static void Save () => File.WriteAllLines (file, keys.Select (p => p.Key + "\t" + p.Value));
	}

	public static class Application {
		public static string loadedLevelName;
		public static int loadedLevel;

		// Destroys the current scene and builds the one at this index of Engine.scenes.
		public static void LoadLevel (int index) {
			var scene = Engine.scenes[index];
			Engine.Clear ();
			loadedLevel = index;
			loadedLevelName = scene.name;
			scene.build ();
			Engine.objects.ToList ().ForEach (Engine.Wake);
		}

		public static void LoadLevel (string name) => LoadLevel (Engine.scenes.FindIndex (s => s.name == name));
		public static void OpenURL (string url) => Console.WriteLine ("OpenURL " + url);
	}

	public static class Social {
		public static ISocialPlatform Active;
		public static ILocalUser localUser => Active.localUser;
		public static void ReportProgress (string id, double progress, Action<bool> callback) => Active.ReportProgress (id, progress, callback);
		public static void ReportScore (long score, string board, Action<bool> callback) => Active.ReportScore (score, board, callback);
		public static void ShowLeaderboardUI () => Active.ShowLeaderboardUI ();
		public static void ShowAchievementsUI () => Active.ShowAchievementsUI ();
	}
}

namespace UnityEngine.SocialPlatforms {
	public interface ILocalUser {
		bool authenticated { get; }
		void Authenticate (Action<bool> callback);
	}

	public interface ISocialPlatform {
		ILocalUser localUser { get; }
		void ReportProgress (string id, double progress, Action<bool> callback);
		void ReportScore (long score, string board, Action<bool> callback);
		void ShowLeaderboardUI ();
		void ShowAchievementsUI ();
	}
}

namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text = "";
	}

	public class Image : Behaviour {
		public Sprite sprite;
	}
}
