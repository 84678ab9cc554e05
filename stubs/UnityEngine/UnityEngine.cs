// Stands in for the Unity engine, which cannot be had here: only the members that the game's scripts call, and
// what the host (example/) needs to build scenes, press keys and run frames. It draws, plays and simulates nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public enum KeyCode { None, Space, Escape, UpArrow, DownArrow, RightArrow, LeftArrow }

	public static class Input {
		// Keys the host holds down until it lets go, and keys pressed for the current frame only.
		public static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
		public static bool GetKey(KeyCode key) { return held.Contains(key) || pressed.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return pressed.Contains(key); }
		public static void Press(KeyCode key) { pressed.Add(key); }
		internal static void Release() { pressed.Clear(); }
	}

	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 up { get { return new Vector2(0, 1); } }
		public static Vector2 zero { get { return new Vector2(0, 0); } }
		public Vector2 normalized { get { float length = (float)Math.Sqrt(x * x + y * y); return length == 0 ? this : new Vector2(x / length, y / length); } }
		public static Vector2 operator -(Vector2 v) { return new Vector2(-v.x, -v.y); }
		public static Vector2 operator *(Vector2 v, float d) { return new Vector2(v.x * d, v.y * d); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
		public override string ToString() { return "(" + x.ToString("0.##") + ", " + y.ToString("0.##") + ")"; }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	}

	// Holds a turn as angles; Translate honours the turn about z alone, as the game is flat.
	public struct Quaternion {
		public Vector3 eulerAngles;
		public static Quaternion identity { get { return new Quaternion(); } }
		public static Quaternion Euler(float x, float y, float z) { return new Quaternion { eulerAngles = new Vector3(x, y, z) }; }
	}

	public static class Random {
		static System.Random generator = new System.Random();
		public static int seed { set { generator = new System.Random(value); } }
		public static int Range(int min, int max) { return generator.Next(min, max); }
	}

	public class Object {
		public virtual string name { get; set; }

		public static void Destroy(Object obj) {
			GameObject gameObject = obj as GameObject;
			if (gameObject == null || !GameObject.all.Remove(gameObject)) return;
			Transform parent = gameObject.transform.parent;
			if (parent != null) parent.children.Remove(gameObject.transform);
		}

		public static void DontDestroyOnLoad(Object target) { ((GameObject)target).kept = true; }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject source = ((Component)original).gameObject;
			GameObject copy = new GameObject(source.name + "(Clone)");
			foreach (Component component in source.components.Skip(1)) {
				Component clone = (Component)component.MemberwiseClone();
				clone.gameObject = copy;
				copy.components.Add(clone);
			}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy.transform;
		}

		public static T[] FindObjectsOfType<T>() where T : Component {
			return GameObject.all.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<T>()).ToArray();
		}
	}

	public class GameObject : Object {
		internal static readonly List<GameObject> all = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		internal bool kept;
		public bool activeSelf = true;
		public GameObject(string name) { this.name = name; all.Add(this); AddComponent<Transform>(); }
		public Transform transform { get { return (Transform)components[0]; } }
		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }
		public void SetActive(bool value) { activeSelf = value; }
		public static GameObject Find(string name) { return all.FirstOrDefault(o => o.activeSelf && o.name == name); }

		public T AddComponent<T>() where T : Component, new() {
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			component.Message("Awake");
			return component;
		}

		public void SendMessage(string methodName, params object[] args) {
			foreach (Component component in components.ToArray()) component.Message(methodName, args);
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Transform transform { get { return gameObject.transform; } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

		// Messages are found by name, private ones too; a component without the method ignores it.
		internal object Message(string methodName, params object[] args) {
			MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return method == null ? null : method.Invoke(this, args);
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;
		public void StartCoroutine(string methodName) { Application.Resume(this, (IEnumerator)Message(methodName)); }
	}

	public class Transform : Component {
		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Quaternion rotation;
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;
		public Transform parent { get { return parentTransform; } set { parentTransform = value; value.children.Add(this); } }
		public int childCount { get { return children.Count; } }

		public void Translate(Vector3 translation) {
			double angle = rotation.eulerAngles.z * Math.PI / 180;
			float cos = (float)Math.Cos(angle), sin = (float)Math.Sin(angle);
			position = new Vector3(position.x + translation.x * cos - translation.y * sin, position.y + translation.x * sin + translation.y * cos, position.z + translation.z);
		}
	}

	public class Rigidbody2D : Component {
		public Vector2 velocity;
	}

	public class Collider2D : Behaviour { }

	public class BoxCollider2D : Collider2D {
		public Vector2 size;
	}

	// What the ball touched: the other object's collider.
	public class Collision2D {
		public readonly Collider2D collider;
		public Collision2D(Collider2D collider) { this.collider = collider; }
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
	}

	public class GUIText : Behaviour {
		public string text;
		public int fontSize;
	}

	public class AudioClip : Object { }

	public static class AudioSource {
		// Stands in for the speaker.
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { Console.WriteLine("sound: " + clip.name); }
	}

	public class WaitForSeconds {
		public float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Application {
		public static string loadedLevelName;
		public static bool quitRequested;
		static (string name, Action build)[] buildOrder;
		static readonly List<(MonoBehaviour owner, IEnumerator routine)> coroutines = new List<(MonoBehaviour, IEnumerator)>();

		public static void LoadLevel(string name) {
			foreach (GameObject gameObject in GameObject.all.ToArray()) if (!gameObject.kept) Object.Destroy(gameObject);
			int index = Array.FindIndex(buildOrder, scene => scene.name == name);
			buildOrder[index].build();
			loadedLevelName = name;
			foreach (GameObject gameObject in GameObject.all.ToArray()) if (gameObject.kept && gameObject.activeSelf) gameObject.SendMessage("OnLevelWasLoaded", index);
		}

		public static void Quit() { quitRequested = true; }

		// The host's start: empties the engine, takes the scenes in build order and loads the first.
		public static void Boot(params (string name, Action build)[] scenes) {
			GameObject.all.Clear();
			coroutines.Clear();
			Input.held.Clear();
			Input.Release();
			quitRequested = false;
			buildOrder = scenes;
			LoadLevel(scenes[0].name);
		}

		// One frame of 0.02 s with one physics step. Objects destroyed or created meanwhile sit out the rest of it.
		public static void Frame() {
			MonoBehaviour[] behaviours = Object.FindObjectsOfType<MonoBehaviour>();
			foreach (MonoBehaviour behaviour in behaviours) if (!behaviour.started && Alive(behaviour)) { behaviour.started = true; behaviour.Message("Start"); }
			foreach (MonoBehaviour behaviour in behaviours) if (Alive(behaviour)) behaviour.Message("FixedUpdate");
			foreach (MonoBehaviour behaviour in behaviours) if (Alive(behaviour)) behaviour.Message("Update");
			foreach (var coroutine in coroutines.ToArray()) {
				WaitForSeconds wait = coroutine.routine.Current as WaitForSeconds;
				if (Alive(coroutine.owner) && wait != null && (wait.seconds -= 0.02f) > 0.001f) continue;
				coroutines.Remove(coroutine);
				if (Alive(coroutine.owner)) Resume(coroutine.owner, coroutine.routine);
			}
			Input.Release();
		}

		internal static void Resume(MonoBehaviour owner, IEnumerator routine) {
			if (routine.MoveNext()) coroutines.Add((owner, routine));
		}

		static bool Alive(Component component) { return GameObject.all.Contains(component.gameObject); }
	}
}
