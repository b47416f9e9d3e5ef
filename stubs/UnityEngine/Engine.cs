// Stand-in for the Unity engine's player loop, scene loading, time, input, saved ints, logging and gizmos.
// Host is the host side that the example and the tests call: register scenes, run frames, give this frame's input.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;

namespace UnityEngine {
	public static class Host {
		public const float FrameTime = 1f / 30f;
		public const float LoadingTime = 1f;
		public static Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		public static bool MouseDown, EscapeUp, QuitRequested;
		public static Vector2? Drag;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static bool building;
		static AsyncOperation pendingLoad;
		static float loadTimer;

		public static IEnumerable<GameObject> Objects { get { return objects; } }

		public static void Reset () {
			foreach (GameObject o in objects.ToArray()) {
				DestroyNow(o);
			}
			destroyQueue.Clear();
			coroutines.Clear();
			pendingLoad = null;
			MouseDown = EscapeUp = QuitRequested = false;
			Drag = null;
			Time.timeScale = 1;
			Time.time = 0;
			PlayerPrefs.DeleteAll();
		}

		// A prefab is an asset, not a scene object: it is never found, updated or unloaded.
		public static GameObject Prefab (GameObject go) {
			foreach (GameObject o in Tree(go)) {
				objects.Remove(o);
			}
			return go;
		}

		internal static void LoadScene (string sceneName) {
			foreach (GameObject o in objects.Where(o => o.transform.parent == null && !o.keptOnLoad).ToArray()) {
				DestroyNow(o);
			}
			Application.loadedLevelName = sceneName;
			Console.WriteLine("scene " + sceneName);
			int first = objects.Count;
			building = true;
			try {
				Scenes[sceneName]();
			} finally {
				building = false;
			}
			foreach (GameObject o in objects.Skip(first).Where(o => o.transform.parent == null).ToArray()) {
				Activate(o, true);
			}
		}

		internal static void RequestLoad (AsyncOperation op) {
			pendingLoad = op;
			loadTimer = 0;
		}

		public static void Frame () {
			Time.unscaledDeltaTime = FrameTime;
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			if (Drag.HasValue) {
				foreach (IDragHandler handler in Scripts().OfType<IDragHandler>()) {
					handler.OnDrag(new PointerEventData { delta = Drag.Value });
				}
			}
			for (MonoBehaviour[] fresh = Scripts().Where(m => !m.started).ToArray(); fresh.Length > 0; fresh = Scripts().Where(m => !m.started).ToArray()) {
				foreach (MonoBehaviour m in fresh) {
					m.started = true;
					m.Call("Start");
				}
			}
			Physics.SendTriggers();
			foreach (MonoBehaviour m in Scripts()) {
				if (m.isActiveAndEnabled && !m.destroyed) {
					m.Call("Update");
				}
			}
			foreach (Coroutine c in coroutines.ToArray()) {
				if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy || c.done) {
					coroutines.Remove(c);
				} else {
					c.Step();
				}
			}
			foreach (Animation a in Object.FindObjectsOfType<Animation>()) {
				a.Advance();
			}
			foreach (KeyValuePair<Object, float> d in destroyQueue.Where(d => d.Value <= Time.time).ToArray()) {
				destroyQueue.Remove(d);
				DestroyNow(d.Key);
			}
			if (pendingLoad != null && (loadTimer += Time.unscaledDeltaTime) >= LoadingTime) {
				pendingLoad.isDone = true;
				string sceneName = pendingLoad.sceneName;
				pendingLoad = null;
				LoadScene(sceneName);
			}
			MouseDown = EscapeUp = false;
			Drag = null;
		}

		public static void DrawGizmos () {
			foreach (MonoBehaviour m in Scripts()) {
				m.Call("OnDrawGizmos");
			}
		}

		static IEnumerable<MonoBehaviour> Scripts () {
			return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(m => m.enabled && m.awake).ToArray();
		}

		internal static IEnumerable<GameObject> Tree (GameObject go) {
			yield return go;
			for (int i = 0; i < go.transform.childCount; i++) {
				foreach (GameObject child in Tree(go.transform.GetChild(i).gameObject)) {
					yield return child;
				}
			}
		}

		internal static void Activate (GameObject go, bool onlyNew = false) {
			foreach (GameObject o in Tree(go).ToArray()) {
				foreach (MonoBehaviour m in o.components.OfType<MonoBehaviour>().ToArray()) {
					if (o.activeInHierarchy && !(onlyNew && m.awake)) {
						Wake(m);
					}
				}
			}
		}

		internal static void Wake (MonoBehaviour m) {
			if (m == null) {
				return;
			}
			if (!m.awake) {
				m.awake = true;
				m.Call("Awake");
			}
			if (m.enabled && m.gameObject.activeInHierarchy) {
				m.Call("OnEnable");
			}
		}

		internal static void SendToTree (GameObject go, string method, Func<MonoBehaviour, bool> filter) {
			foreach (GameObject o in Tree(go).Where(o => o.activeInHierarchy).ToArray()) {
				foreach (MonoBehaviour m in o.components.OfType<MonoBehaviour>().Where(m => m.awake && filter(m)).ToArray()) {
					m.Call(method);
				}
			}
		}

		internal static void Send (GameObject go, string method, params object[] args) {
			foreach (MonoBehaviour m in go.components.OfType<MonoBehaviour>().Where(m => m.isActiveAndEnabled).ToArray()) {
				m.Call(method, args);
			}
		}

		static void DestroyNow (Object obj) {
			GameObject go = obj as GameObject;
			if (obj.destroyed) {
				return;
			}
			if (go == null) {
				obj.destroyed = true;
				((Component)obj).gameObject.components.Remove((Component)obj);
				return;
			}
			if (go.activeInHierarchy) {
				SendToTree(go, "OnDisable", m => m.enabled);
			}
			foreach (GameObject o in Tree(go).ToArray()) {
				o.destroyed = true;
				o.components.ForEach(c => c.destroyed = true);
				objects.Remove(o);
			}
			go.transform.parent = null;
		}

		internal static GameObject Copy (GameObject original, Transform parent, Dictionary<Object, Object> map) {
			GameObject copy = new GameObject(parent == null ? original.name + "(Clone)" : original.name);
			copy.tag = original.tag;
			copy.transform.parent = parent;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localRotation = original.transform.localRotation;
			copy.transform.localScale = original.transform.localScale;
			map[original] = copy;
			map[original.transform] = copy.transform;
			foreach (Component c in original.components.Where(c => !(c is Transform))) {
				Component clone = c.Clone();
				MonoBehaviour script = clone as MonoBehaviour;
				if (script != null) {
					script.awake = script.started = false;
				}
				map[c] = copy.Attach(clone);
			}
			for (int i = 0; i < original.transform.childCount; i++) {
				Copy(original.transform.GetChild(i).gameObject, copy.transform, map);
			}
			copy.SetActive(original.activeSelf);
			if (parent == null) {
				foreach (Object clone in map.Values.OfType<Component>().Where(c => !(c is Transform))) {
					for (Type t = clone.GetType(); t != typeof(Object); t = t.BaseType) {
						foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
							Object value = f.GetValue(clone) as Object;
							if (!(value is null) && map.ContainsKey(value)) {
								f.SetValue(clone, map[value]);
							}
						}
					}
				}
			}
			return copy;
		}
	}

	public static class Time {
		/// <summary>
		/// Only Host.Frame sets these values, so every frame lasts exactly FrameTime and deltaTime
		/// is that times timeScale. In Unity, frame times vary.
		/// </summary>
		public static float deltaTime, unscaledDeltaTime, time;
		public static float timeScale = 1;
	}

	public enum KeyCode { Escape }

	public static class Input {
		/// <summary>
		/// Only button 0 is reported, taken from the host's one flag; Unity also reports the right
		/// and middle buttons.
		/// </summary>
		public static bool GetMouseButtonDown (int button) { return button == 0 && Host.MouseDown; }
		public static bool GetKeyUp (KeyCode key) { return key == KeyCode.Escape && Host.EscapeUp; }
	}

	public class AsyncOperation {
		internal string sceneName;
		public bool isDone { get; internal set; }
	}

	public static class Application {
		public static string loadedLevelName { get; internal set; }

		/// <summary>
		/// The load completes inside Host.Frame once LoadingTime of unscaled frame time has passed,
		/// which is 30 frames. Unity loads in the background.
		/// </summary>
		public static AsyncOperation LoadLevelAsync (string name) {
			AsyncOperation op = new AsyncOperation { sceneName = name };
			Host.RequestLoad(op);
			return op;
		}

		public static void OpenURL (string url) { Console.WriteLine("url " + url); }

		/// <summary>
		/// Unlike Unity, which closes the player, this prints "quit" and sets QuitRequested, which
		/// ends the example's input loop.
		/// </summary>
		public static void Quit () {
			Console.WriteLine("quit");
			Host.QuitRequested = true;
		}
	}

	/// <summary>
	/// This stores only ints, held in memory. Unity also stores floats and strings and keeps them
	/// on disk.
	/// </summary>
	public static class PlayerPrefs {
		static Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt (string key) { return ints.ContainsKey(key) ? ints[key] : 0; }
		public static void SetInt (string key, int value) { ints[key] = value; }
		public static void DeleteAll () { ints.Clear(); }
	}

	public static class SleepTimeout {
		public const int NeverSleep = -1;
	}

	public static class Screen {
		public static int sleepTimeout;
	}

	public static class Debug {
		/// <summary>
		/// Messages go to standard error, not to the Unity console and log.
		/// </summary>
		public static void Log (object message) { Console.Error.WriteLine(message); }
		/// <summary>
		/// The body is empty, so nothing is drawn; Unity draws the line in the Scene view.
		/// </summary>
		public static void DrawLine (Vector3 start, Vector3 end, Color color) { }
	}

	/// <summary>
	/// Each shape is printed as a "gizmo" line with its colour instead of being drawn in the Scene
	/// view as in Unity.
	/// </summary>
	public static class Gizmos {
		public static Color color = Color.white;

		public static void DrawSphere (Vector3 center, float radius) { Console.WriteLine("gizmo sphere " + center + " " + radius + " " + color); }
		public static void DrawWireSphere (Vector3 center, float radius) { Console.WriteLine("gizmo wiresphere " + center + " " + radius + " " + color); }
		public static void DrawCube (Vector3 center, Vector3 size) { Console.WriteLine("gizmo cube " + center + " " + size + " " + color); }
		public static void DrawLine (Vector3 from, Vector3 to) { Console.WriteLine("gizmo line " + from + " " + to + " " + color); }
	}
}
