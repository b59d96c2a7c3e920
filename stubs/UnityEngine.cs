// A plain stand-in of the Unity engine, which no registry serves: only the members that src/ and the
// start call. There is no renderer: GUI.Box keeps the frame's texts and Texture2D its pixels.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class SerializeField : System.Attribute {}

	public enum KeyCode { W, A, S, D, R, UpArrow, DownArrow, LeftArrow, RightArrow }

	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 operator *(Vector2 v, float f) { return new Vector2(v.x * f, v.y * f); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
		public static Vector2 Lerp(Vector2 a, Vector2 b, float t) { return Vector3.Lerp(a, b, t); }
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 v, float f) { return new Vector3(v.x * f, v.y * f, v.z * f); }
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * System.Math.Clamp(t, 0f, 1f); }
		public static float Distance(Vector3 a, Vector3 b) { Vector3 d = a - b; return System.MathF.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z); }

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta) {
			float distance = Distance(current, target);
			return distance <= maxDistanceDelta ? target : current + (target - current) * (maxDistanceDelta / distance);
		}
	}

	public struct Color {
		public float r, g, b, a;

		public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white { get { return new Color(1, 1, 1); } }
	}

	// Nothing is drawn, so a rectangle places nothing.
	public struct Rect {
		public Rect(float x, float y, float width, float height) {}
	}

	public static class Mathf {
		static readonly int[] m_hash = Permutation();

		static int[] Permutation() {
			int[] p = new int[512];
			System.Random random = new System.Random(0);
			for(int i = 0; i < 256; i++) p[i] = i;
			for(int i = 255; i > 0; i--) { int j = random.Next(i + 1); (p[i], p[j]) = (p[j], p[i]); }
			for(int i = 0; i < 256; i++) p[i + 256] = p[i];
			return p;
		}

		// Gradient noise: each lattice corner has one of four diagonal gradients; -1..1 maps onto 0..1.
		public static float PerlinNoise(float x, float y) {
			int xi = (int)System.MathF.Floor(x), yi = (int)System.MathF.Floor(y);
			float fx = x - xi, fy = y - yi, u = Fade(fx), v = Fade(fy);
			xi &= 255; yi &= 255;
			float bottom = Blend(Corner(xi, yi, fx, fy), Corner(xi + 1, yi, fx - 1, fy), u);
			float top = Blend(Corner(xi, yi + 1, fx, fy - 1), Corner(xi + 1, yi + 1, fx - 1, fy - 1), u);
			return (Blend(bottom, top, v) + 1) * 0.5f;
		}

		static float Fade(float t) { return t * t * t * (t * (t * 6 - 15) + 10); }
		static float Blend(float a, float b, float t) { return a + (b - a) * t; }

		static float Corner(int xi, int yi, float dx, float dy) {
			int h = m_hash[m_hash[xi] + yi];
			return ((h & 1) == 0 ? dx : -dx) + ((h & 2) == 0 ? dy : -dy);
		}
	}

	public static class Random {
		static readonly System.Random m_random = new System.Random();

		public static int Range(int min, int max) { return m_random.Next(min, max); }
		public static float Range(float min, float max) { return min + (float)m_random.NextDouble() * (max - min); }
	}

	public static class Time {
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
	}

	public static class Input {
		public static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();

		public static bool GetKey(KeyCode key) { return held.Contains(key); }
	}

	public static class Screen {
		/// <summary>
		/// These are fixed at 1920 by 1080 here, while in Unity they give the current screen or
		/// window size.
		/// </summary>
		public const int width = 1920, height = 1080;
	}

	public class GUIStyleState {
		public Color textColor;
	}

	public class GUIStyle {
		public GUIStyleState normal = new GUIStyleState();
		public int fontSize;
	}

	public static class GUI {
		public static readonly List<string> shown = new List<string>();

		public static void Box(Rect position, string text, GUIStyle style) { shown.Add(text); }
	}

	public class Object {
		bool m_destroyed;

		public static implicit operator bool(Object obj) { return (object)obj != null && !obj.m_destroyed; }
		/// <summary>
		/// The flag is set at once, so the object reads as gone straight away, whereas Unity delays
		/// the destruction until after the current Update loop.
		/// </summary>
		public static void Destroy(Object obj) { obj.m_destroyed = true; }

		public static T[] FindObjectsOfType<T>() where T : Component {
			List<T> found = new List<T>();
			foreach(GameObject gameObject in GameObject.m_level) {
				if(!gameObject) continue;
				foreach(Component component in gameObject.m_components) {
					if(component is T t) found.Add(t);
				}
			}
			return found.ToArray();
		}
	}

	public class GameObject : Object {
		internal static readonly List<GameObject> m_level = new List<GameObject>();
		internal readonly List<Component> m_components = new List<Component>();
		public string name;

		public GameObject(string name) {
			this.name = name;
			m_level.Add(this);
			AddComponent<Transform>();
		}

		public Transform transform { get { return (Transform)m_components[0]; } }
		public static GameObject Find(string name) { return m_level.Find(o => o && o.name == name); }

		public T GetComponent<T>() where T : Component {
			foreach(Component component in m_components) {
				if(component is T t) return t;
			}
			return null;
		}

		public T AddComponent<T>() where T : Component, new() {
			T component = new T();
			component.gameObject = this;
			m_components.Add(component);
			return component;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
	}

	// Positions are kept in world space: a child does not follow its parent.
	public class Transform : Component {
		readonly List<Transform> m_children = new List<Transform>();
		Transform m_parent;
		float m_angle;
		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Transform parent {
			set {
				if(m_parent != null) m_parent.m_children.Remove(this);
				m_parent = value;
				if(value != null) value.m_children.Add(this);
			}
		}

		public Transform Find(string name) { return m_children.Find(c => c.gameObject.name == name); }
		// The game is flat, so only the turn about z is kept.
		public void Rotate(Vector3 eulerAngles) { m_angle += eulerAngles.z; }

		public void Translate(Vector3 translation) {
			(float sin, float cos) = System.MathF.SinCos(m_angle * System.MathF.PI / 180);
			position += new Vector3(translation.x * cos - translation.y * sin, translation.x * sin + translation.y * cos, translation.z);
		}
	}

	public class MonoBehaviour : Component {
		internal bool m_started;
		public Light light { get { return gameObject.GetComponent<Light>(); } }
		public Renderer renderer { get { return gameObject.GetComponent<Renderer>(); } }
	}

	public class Camera : Component {
		/// <summary>
		/// This gives the first Camera in the level, whatever its tag, while Unity's gives the
		/// first enabled camera tagged MainCamera.
		/// </summary>
		public static Camera main { get { Camera[] cameras = FindObjectsOfType<Camera>(); return cameras.Length > 0 ? cameras[0] : null; } }
	}

	public class Light : Component {
		public Color color;
		public float range;
	}

	public class Material {
		public Texture mainTexture;
	}

	public class Renderer : Component {
		public Material material = new Material();
	}

	public class Texture : Object {
		public int width, height;
	}

	public class Texture2D : Texture {
		Color[] m_staged, m_pixels;

		public Texture2D(int width, int height) {
			this.width = width;
			this.height = height;
			m_staged = new Color[width * height];
			m_pixels = new Color[width * height];
		}

		public void SetPixels(Color[] colors) { colors.CopyTo(m_staged, 0); }
		public void Apply() { m_staged.CopyTo(m_pixels, 0); }
		/// <summary>
		/// Only pixels passed through Apply show here, while in Unity GetPixels also returns pixels
		/// that were set but not yet applied.
		/// </summary>
		public Color[] GetPixels() { return (Color[])m_pixels.Clone(); }
	}

	public static class Application {
		public static readonly Dictionary<string, System.Action> levels = new Dictionary<string, System.Action>();
		static string m_loading;

		// The level is laid out anew when the frame ends.
		public static void LoadLevel(string name) { m_loading = name; }

		// The engine's frame, for the start: Start where not yet called, then Update, then OnGUI.
		public static void Frame(float deltaTime) {
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			MonoBehaviour[] scripts = Object.FindObjectsOfType<MonoBehaviour>();
			foreach(MonoBehaviour script in scripts) {
				if(!script.m_started && script.gameObject) {
					script.m_started = true;
					Call(script, "Start");
				}
			}
			foreach(MonoBehaviour script in scripts) Call(script, "Update");
			GUI.shown.Clear();
			foreach(MonoBehaviour script in scripts) Call(script, "OnGUI");
			GameObject.m_level.RemoveAll(o => !o);
			if(m_loading != null) {
				string name = m_loading;
				m_loading = null;
				GameObject.m_level.Clear();
				levels[name]();
			}
		}

		static void Call(MonoBehaviour script, string method) {
			MethodInfo found = script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if(script.gameObject && found != null) found.Invoke(script, null);
		}
	}
}
