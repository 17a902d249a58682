// A plain stand-in for the Unity engine, not the engine: only the members that the game's scripts
// call, and Host, with which a test or the example does the engine's part (the scene, the input, the
// frames). Nothing is drawn and nothing sounds: a camera maps screen to world one to one, a collider
// is a box that straight rays along +z hit, and an AudioSource only records what it is told.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;

		public static Object Instantiate (Object original) {
			GameObject source = (GameObject)original;
			GameObject copy = new GameObject (source.name + "(Clone)");
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.rotation = source.transform.rotation;
			copy.transform.localScale = source.transform.localScale;
			copy.activeSelf = source.activeSelf;
			foreach (Component component in source.components) {
				copy.Attach (component.Copy ());
			}
			return copy;
		}

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			GameObject copy = (GameObject)Instantiate (original);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		public static void Destroy (Object obj) {
			if (obj is Component component) {
				component.gameObject.components.Remove (component);
			} else {
				GameObject.scene.Remove ((GameObject)obj);
			}
		}

		public static void DestroyImmediate (Object obj) {
			Destroy (obj);
		}

		// No scene is ever unloaded, so there is nothing to keep.
		public static void DontDestroyOnLoad (Object target) {
		}

		public static T[] FindObjectsOfType<T> () {
			return GameObject.scene.Where (g => g.activeSelf).SelectMany (g => g.components.OfType<T> ()).ToArray ();
		}
	}

	public class GameObject : Object {
		internal static readonly List<GameObject> scene = new List<GameObject> ();
		internal readonly List<Component> components = new List<Component> ();
		public readonly Transform transform = new Transform ();
		public bool activeSelf { get; internal set; } = true;

		public GameObject () : this ("New Game Object") {
		}

		public GameObject (string name) : this (name, true) {
		}

		internal GameObject (string name, bool inScene) {
			this.name = name;
			transform.gameObject = this;
			if (inScene) {
				scene.Add (this);
			}
		}

		// As in the engine, an inactive object's behaviours wake when it is first made active.
		public void SetActive (bool value) {
			activeSelf = value;
			foreach (Component component in components.ToArray ()) {
				Awaken (component);
			}
		}

		public T AddComponent<T> () where T : Component, new() {
			T component = new T ();
			Attach (component);
			return component;
		}

		internal void Attach (Component component) {
			component.gameObject = this;
			components.Add (component);
			Awaken (component);
		}

		void Awaken (Component component) {
			if (activeSelf && !component.awoken && scene.Contains (this)) {
				component.awoken = true;
				Host.Call (component, "Awake");
			}
		}

		public T GetComponent<T> () {
			return components.OfType<T> ().FirstOrDefault ();
		}

		public static GameObject Find (string name) {
			return scene.FirstOrDefault (g => g.activeSelf && g.name == name);
		}

		public void SendMessage (string methodName) {
			foreach (Component component in components.ToArray ()) {
				Host.Call (component, methodName);
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		internal bool awoken, started;

		public Transform transform {
			get { return gameObject.transform; }
		}

		public T GetComponent<T> () {
			return gameObject.GetComponent<T> ();
		}

		internal Component Copy () {
			Component copy = (Component)MemberwiseClone ();
			copy.awoken = copy.started = false;
			return copy;
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		public void StartCoroutine (IEnumerator routine) {
			while (routine.MoveNext ()) {
			}
		}
	}

	public class WaitForSeconds {
		public WaitForSeconds (float seconds) {
		}
	}

	// Position and scale only: a parent's rotation and scale are not applied to its children.
	public class Transform : Component {
		public Vector3 localPosition;
		public Quaternion rotation = new Quaternion (0f, 0f, 0f, 1f);
		public Vector3 localScale = new Vector3 (1f, 1f, 1f);
		public Transform parent;

		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}
	}

	public struct Vector2 {
		public float x, y;

		public Vector2 (float x, float y) {
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3 {
		public float x, y, z;
		public static readonly Vector3 zero = new Vector3 (0f, 0f, 0f);

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) {
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b) {
			return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator * (Vector3 a, float d) {
			return new Vector3 (a.x * d, a.y * d, a.z * d);
		}

		public override string ToString () {
			return "(" + x + ", " + y + ", " + z + ")";
		}
	}

	public struct Quaternion {
		public float x, y, z, w;

		public Quaternion (float x, float y, float z, float w) {
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		// Turns about z, then x, then y, in degrees.
		public static Quaternion Euler (float x, float y, float z) {
			float h = (float)Math.PI / 360f;
			float sx = (float)Math.Sin (x * h), cx = (float)Math.Cos (x * h);
			float sy = (float)Math.Sin (y * h), cy = (float)Math.Cos (y * h);
			float sz = (float)Math.Sin (z * h), cz = (float)Math.Cos (z * h);
			return new Quaternion (cy * sx * cz + cx * sy * sz, cx * sy * cz - cy * sx * sz, cx * cy * sz - sx * sy * cz, cx * cy * cz + sx * sy * sz);
		}
	}

	public struct Color {
		public float r, g, b, a;
		public static readonly Color white = new Color (1f, 1f, 1f, 1f);
		public static readonly Color cyan = new Color (0f, 1f, 1f, 1f);
		public static readonly Color green = new Color (0f, 1f, 0f, 1f);
		public static readonly Color yellow = new Color (1f, 1f, 0f, 1f);
		public static readonly Color blue = new Color (0f, 0f, 1f, 1f);
		public static readonly Color magenta = new Color (1f, 0f, 1f, 1f);

		public Color (float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static bool operator == (Color lhs, Color rhs) {
			return lhs.r == rhs.r && lhs.g == rhs.g && lhs.b == rhs.b && lhs.a == rhs.a;
		}

		public static bool operator != (Color lhs, Color rhs) {
			return !(lhs == rhs);
		}

		public override bool Equals (object other) {
			return other is Color color && this == color;
		}

		public override int GetHashCode () {
			return HashCode.Combine (r, g, b, a);
		}
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect (float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public static class Mathf {
		public static int FloorToInt (float f) {
			return (int)Math.Floor (f);
		}
	}

	public static class Random {
		static readonly System.Random random = new System.Random ();

		public static int Range (int minInclusive, int maxExclusive) {
			return random.Next (minInclusive, maxExclusive);
		}
	}

	public static class Debug {
		public static void Log (object message) {
			Console.WriteLine (message);
		}
	}

	public static class Time {
		public const float deltaTime = 0.02f;
	}

	public class Texture : Object {
		public int width, height;
	}

	public enum TextureFormat { RGBA32 }

	public class Texture2D : Texture {
		Color[] pixels;

		public Texture2D (int width, int height, TextureFormat textureFormat, bool mipChain) {
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
		}

		// Outside the texture the pixels repeat.
		public Color GetPixel (int x, int y) {
			return pixels[(y % height + height) % height * width + (x % width + width) % width];
		}

		// A block of pixels, row by row from the bottom.
		public Color[] GetPixels (int x, int y, int blockWidth, int blockHeight) {
			Color[] block = new Color[blockWidth * blockHeight];
			for (int row = 0; row < blockHeight; row++) {
				Array.Copy (pixels, (y + row) * width + x, block, row * blockWidth, blockWidth);
			}
			return block;
		}

		public void SetPixels (Color[] colors) {
			pixels = (Color[])colors.Clone ();
		}

		public void Apply (bool updateMipmaps) {
		}
	}

	public class GUITexture : Behaviour {
		public Texture texture;
		public Rect pixelInset;
	}

	public class Material {
		public Color color = Color.white;
	}

	public class Renderer : Component {
		public bool enabled = true;
		public Material material = new Material ();
	}

	public class MeshRenderer : Renderer {
	}

	public struct Ray {
		public Vector3 origin, direction;

		public Ray (Vector3 origin, Vector3 direction) {
			this.origin = origin;
			this.direction = direction;
		}
	}

	// Orthographic, one pixel a world unit: screen x and y are world x and y, and a screen point's
	// z is its distance in front of the camera.
	public class Camera : Behaviour {
		public Ray ScreenPointToRay (Vector3 pos) {
			return new Ray (new Vector3 (pos.x, pos.y, transform.position.z), new Vector3 (0f, 0f, 1f));
		}

		public Vector3 WorldToScreenPoint (Vector3 position) {
			return new Vector3 (position.x, position.y, position.z - transform.position.z);
		}

		public Vector3 ScreenToWorldPoint (Vector3 position) {
			return new Vector3 (position.x, position.y, transform.position.z + position.z);
		}
	}

	// A box about the object's position, size.x wide and size.y high.
	public class Collider : Component {
		public Vector2 size = new Vector2 (1f, 1f);
	}

	public struct RaycastHit {
		public Collider collider;
	}

	public static class Physics {
		// The nearest active collider ahead of the ray (which runs along +z) whose box holds its x and y.
		public static bool Raycast (Ray ray, out RaycastHit hitInfo) {
			hitInfo = new RaycastHit ();
			foreach (Collider collider in Object.FindObjectsOfType<Collider> ()) {
				Vector3 p = collider.transform.position;
				if (p.z >= ray.origin.z && Math.Abs (p.x - ray.origin.x) <= collider.size.x / 2 && Math.Abs (p.y - ray.origin.y) <= collider.size.y / 2
					&& (hitInfo.collider == null || p.z < hitInfo.collider.transform.position.z)) {
					hitInfo.collider = collider;
				}
			}
			return hitInfo.collider != null;
		}
	}

	public enum KeyCode { Escape }

	// What the host set for the current frame.
	public static class Input {
		internal static readonly HashSet<string> buttons = new HashSet<string> ();
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode> ();
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float> ();

		public static bool GetButtonDown (string buttonName) {
			return buttons.Contains (buttonName);
		}

		public static bool GetKeyDown (KeyCode key) {
			return keys.Contains (key);
		}

		public static float GetAxis (string axisName) {
			return axes.TryGetValue (axisName, out float value) ? value : 0f;
		}
	}

	public static class Application {
		public static void Quit () {
			Host.quitRequested = true;
		}
	}

	// Kept in memory for the run.
	public static class PlayerPrefs {
		internal static readonly Dictionary<string, int> ints = new Dictionary<string, int> ();

		public static int GetInt (string key, int defaultValue) {
			return ints.TryGetValue (key, out int value) ? value : defaultValue;
		}

		public static void SetInt (string key, int value) {
			ints[key] = value;
		}
	}

	public static class Resources {
		// A file of that name, any extension, in the Resources folder beside the built assembly: a
		// .prefab file lists its components' type names one a line; any other file is an audio clip.
		public static Object Load (string path) {
			string file = Path.Combine (AppContext.BaseDirectory, "Resources", path);
			string folder = Path.GetDirectoryName (file);
			string[] found = Directory.Exists (folder) ? Directory.GetFiles (folder, Path.GetFileName (file) + ".*") : new string[0];
			if (found.Length == 0) {
				return null;
			}
			if (Path.GetExtension (found[0]) != ".prefab") {
				return new AudioClip { name = Path.GetFileName (path) };
			}
			GameObject prefab = Host.CreatePrefab (Path.GetFileName (path));
			foreach (string line in File.ReadAllLines (found[0]).Where (l => l.Trim () != "")) {
				Type type = AppDomain.CurrentDomain.GetAssemblies ().Select (a => a.GetType (line.Trim ()) ?? a.GetType ("UnityEngine." + line.Trim ())).First (t => t != null);
				prefab.Attach ((Component)Activator.CreateInstance (type));
			}
			return prefab;
		}
	}

	public class AudioClip : Object {
	}

	public enum AudioRolloffMode { Linear }

	public enum AudioVelocityUpdateMode { Fixed }

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool loop, bypassEffects, ignoreListenerVolume;
		public float volume = 1f, dopplerLevel = 1f, spatialBlend;
		public AudioRolloffMode rolloffMode;
		public AudioVelocityUpdateMode velocityUpdateMode;
		public bool isPlaying { get; private set; }

		// Without a clip nothing sounds.
		public void Play () {
			isPlaying = clip != null;
		}

		public void Stop () {
			isPlaying = false;
		}
	}

	// The engine's part, done by a test or the example: the scene, each frame and its input.
	public static class Host {
		public static bool quitRequested;

		public static IEnumerable<GameObject> sceneObjects {
			get { return GameObject.scene; }
		}

		// An empty scene, no input, no stored settings.
		public static void Reset () {
			GameObject.scene.Clear ();
			ClearInput ();
			PlayerPrefs.ints.Clear ();
			quitRequested = false;
		}

		// A prefab: an object outside the scene, whose behaviours wake in each copy made of it.
		public static GameObject CreatePrefab (string name) {
			return new GameObject (name, false);
		}

		public static void PressButton (string buttonName) {
			Input.buttons.Add (buttonName);
		}

		public static void PressKey (KeyCode key) {
			Input.keys.Add (key);
		}

		public static void SetAxis (string axisName, float value) {
			Input.axes[axisName] = value;
		}

		// Start once on each behaviour not yet started, then Update on each active, enabled one;
		// then the frame's input is cleared.
		public static void RunFrame () {
			List<MonoBehaviour> behaviours = Object.FindObjectsOfType<MonoBehaviour> ().Where (b => b.enabled).ToList ();
			foreach (MonoBehaviour behaviour in behaviours.Where (b => !b.started)) {
				behaviour.started = true;
				Call (behaviour, "Start");
			}
			foreach (MonoBehaviour behaviour in behaviours) {
				GameObject owner = behaviour.gameObject;
				if (owner.activeSelf && behaviour.enabled && owner.components.Contains (behaviour) && GameObject.scene.Contains (owner)) {
					Call (behaviour, "Update");
				}
			}
			ClearInput ();
		}

		static void ClearInput () {
			Input.buttons.Clear ();
			Input.keys.Clear ();
			Input.axes.Clear ();
		}

		// Calls the component's method of that name and no parameters, private ones too, if it has one.
		internal static void Call (Component component, string methodName) {
			MethodInfo method = component.GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
			if (method != null) {
				method.Invoke (component, BindingFlags.DoNotWrapExceptions, null, null, null);
			}
		}
	}
}

namespace UnityEngine.SceneManagement {
	public struct Scene {
		public string name;
	}

	public static class SceneManager {
		static Scene active;

		// Only names the active scene: the host builds the scene itself.
		public static void LoadScene (string sceneName) {
			active.name = sceneName;
		}

		public static Scene GetActiveScene () {
			return active;
		}
	}
}

namespace UnityEngine.UI {
	// Nothing of this namespace is called; SoundEffect.cs only imports it.
	internal class Placeholder {
	}
}
