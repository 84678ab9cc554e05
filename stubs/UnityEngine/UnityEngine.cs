// Stands in for the Unity engine: the members that the scripts call, and what the host needs to build scenes, press
// keys and run frames. It draws, plays and simulates nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public enum KeyCode { None, Space, Escape, UpArrow, DownArrow, RightArrow, LeftArrow }

	public static class Input {
		public static readonly HashSet<KeyCode> held = new();
		static readonly HashSet<KeyCode> pressed = new();
		public static bool GetKey(KeyCode key) => held.Contains(key) || pressed.Contains(key);
		public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);
		public static void Press(KeyCode key) => pressed.Add(key);
		internal static void Release() => pressed.Clear();
	}

	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 up => new Vector2(0, 1);
		public static Vector2 zero => new Vector2();
		/// <summary>
		/// A zero vector gives NaN components here, whereas Unity returns the zero vector.
		/// </summary>
		public Vector2 normalized => this * (1 / (float)Math.Sqrt(x * x + y * y));
		public static Vector2 operator -(Vector2 v) => new Vector2(-v.x, -v.y);
		public static Vector2 operator *(Vector2 v, float d) => new Vector2(v.x * d, v.y * d);
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
		public override string ToString() => $"({x:0.##;-0.##;0}, {y:0.##;-0.##;0})";
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	}

	// Translate honours the turn about z alone: the game is flat.
	public struct Quaternion {
		public Vector3 eulerAngles;
		public static Quaternion identity => new Quaternion();
	}

	public static class Random {
		static System.Random generator = new();
		public static int seed { set => generator = new(value); }
		public static int Range(int min, int max) => generator.Next(min, max);
	}

	public class Object {
		public virtual string name { get; set; }
		/// <summary>
		/// Removes a GameObject at once and does nothing for a component; Unity destroys after the
		/// current frame's updates and can remove a single component.
		/// </summary>
		public static void Destroy(Object obj) => GameObject.all.Remove(obj as GameObject);
		/// <summary>
		/// A component throws on this cast, whereas Unity keeps the component's GameObject.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;
		public static T[] FindObjectsOfType<T>() => GameObject.all.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<T>()).ToArray();

		/// <summary>
		/// The clone is always active, even when the source is an inactive prefab, while Unity
		/// keeps the original's active state. Its components are shallow copies whose references
		/// still point at the source's objects, and no Awake runs on them, though Unity calls Awake
		/// on an active clone.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject source = ((Component)original).gameObject, copy = new GameObject(source.name + "(Clone)");
			foreach (Component component in source.components.Skip(1)) {
				Component clone = (Component)component.MemberwiseClone();
				clone.gameObject = copy;
				copy.components.Add(clone);
			}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy.transform;
		}
	}

	public class GameObject : Object {
		internal static readonly List<GameObject> all = new();
		internal readonly List<Component> components = new();
		internal bool kept;
		public bool activeSelf = true;
		public GameObject(string name) { this.name = name; all.Add(this); AddComponent<Transform>(); }
		public Transform transform => (Transform)components[0];
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public void SetActive(bool value) => activeSelf = value;
		public static GameObject Find(string name) => all.FirstOrDefault(o => o.activeSelf && o.name == name);
		public void SendMessage(string methodName, params object[] args) { foreach (Component component in components.ToArray()) component.Message(methodName, args); }

		public T AddComponent<T>() where T : Component, new() {
			T component = new T { gameObject = this };
			components.Add(component);
			component.Message("Awake");
			return component;
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public Transform transform => gameObject.transform;
		public Rigidbody2D rigidbody2D => gameObject.GetComponent<Rigidbody2D>();
		internal bool alive => GameObject.all.Contains(gameObject);

		// Found by name, private ones too.
		internal object Message(string methodName, params object[] args) => GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
	}

	public class Behaviour : Component { public bool enabled = true; }

	public class MonoBehaviour : Behaviour {
		internal bool started;
		public void StartCoroutine(string methodName) => Application.Resume(this, (IEnumerator)Message(methodName));
	}

	public class Transform : Component {
		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Quaternion rotation;
		public Transform parent;
		public int childCount => GameObject.all.Count(o => o.transform.parent == this);

		public void Translate(Vector3 translation) {
			double angle = rotation.eulerAngles.z * Math.PI / 180;
			float cos = (float)Math.Cos(angle), sin = (float)Math.Sin(angle);
			position = new Vector3(position.x + translation.x * cos - translation.y * sin, position.y + translation.x * sin + translation.y * cos, position.z + translation.z);
		}
	}

	public class Rigidbody2D : Component { public Vector2 velocity; }

	public class Collider2D : Behaviour { }

	public class BoxCollider2D : Collider2D { public Vector2 size; }

	public class Collision2D {
		public Collider2D collider;
		public GameObject gameObject => collider.gameObject;
		public Transform transform => collider.transform;
	}

	public class GUIText : Behaviour {
		public string text;
		public int fontSize;
	}

	public class AudioClip : Object { }

	// Stands in for the speaker.
	public static class AudioSource {
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) => Console.WriteLine("sound: " + clip.name);
	}

	public class WaitForSeconds {
		public float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Application {
		public static string loadedLevelName;
		public static bool quitRequested;
		static (string name, Action build)[] buildOrder;
		static readonly List<(MonoBehaviour owner, IEnumerator routine)> coroutines = new();
		public static void Quit() => quitRequested = true;

		public static void LoadLevel(string name) {
			GameObject.all.RemoveAll(o => !o.kept);
			int index = Array.FindIndex(buildOrder, scene => scene.name == name);
			buildOrder[index].build();
			loadedLevelName = name;
			foreach (GameObject kept in GameObject.all.Where(o => o.kept && o.activeSelf).ToArray()) kept.SendMessage("OnLevelWasLoaded", index);
		}

		// The host's start: empties the engine, takes the scenes in build order and loads the first.
		public static void Boot(params (string name, Action build)[] scenes) {
			GameObject.all.Clear();
			buildOrder = scenes;
			LoadLevel(scenes[0].name);
		}

		// One frame of 0.02 s, one physics step; what is destroyed or created meanwhile sits out the rest.
		public static void Frame() {
			MonoBehaviour[] behaviours = Object.FindObjectsOfType<MonoBehaviour>();
			foreach (string message in new[] { "Start", "FixedUpdate", "Update" })
				foreach (var behaviour in behaviours) if (behaviour.alive && !(behaviour.started && message == "Start")) behaviour.Message(message);
			foreach (var behaviour in behaviours) behaviour.started = true;
			foreach (var coroutine in coroutines.ToArray()) {
				WaitForSeconds wait = coroutine.routine.Current as WaitForSeconds;
				if (coroutine.owner.alive && wait != null && (wait.seconds -= 0.02f) > 0.001f) continue;
				coroutines.Remove(coroutine);
				if (coroutine.owner.alive) Resume(coroutine.owner, coroutine.routine);
			}
			Input.Release();
		}

		internal static void Resume(MonoBehaviour owner, IEnumerator routine) {
			if (routine.MoveNext()) coroutines.Add((owner, routine));
		}
	}
}
