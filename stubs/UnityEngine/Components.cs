// Stand-in for the Unity engine's components, values and device services: each holds its state
// and says it (ToString), so that the player can show the screen.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class Transform : Component
	{
		readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;
		public Vector3 localPosition;
		public Vector3 localEulerAngles;
		public Vector3 localScale = Vector3.one;

		internal IEnumerable<Transform> Children { get { return children; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public Transform FindChild(string n) { return children.FirstOrDefault(c => c.name == n); }

		/// <summary>Like the engine, a new parent keeps the world position and rotation.</summary>
		public Transform parent { get { return parentTransform; } set { SetParent(value, true); } }

		public void SetParent(Transform p, bool worldPositionStays)
		{
			// Position and angles here are plain sums along the parent chain, ignoring parent
			// rotation and scale. In Unity, rotated or scaled parents change both.
			Vector3 pos = position, angles = eulerAngles;
			if (parentTransform != null) parentTransform.children.Remove(this);
			parentTransform = p;
			if (p != null) p.children.Add(this);
			if (!worldPositionStays) return;
			position = pos;
			eulerAngles = angles;
		}

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public Vector3 eulerAngles
		{
			get { return parent == null ? localEulerAngles : parent.eulerAngles + localEulerAngles; }
			set { localEulerAngles = parent == null ? value : value - parent.eulerAngles; }
		}

		/// <summary>
		/// Moves along the parent's axes, ignoring the object's own rotation, unlike Unity's
		/// Translate, which by default moves along the object's local axes.
		/// </summary>
		public void Translate(float x, float y, float z) { localPosition = localPosition + new Vector3(x, y, z); }

		public override string ToString() { return localPosition == Vector3.zero ? "" : "at " + localPosition; }
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta = new Vector2(300, 200);
		public Rect rect { get { return new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y); } }
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public override string ToString() { return x + "x" + y; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		/// <summary>
		/// Components must match exactly here, whereas Unity's == treats vectors closer than a tiny
		/// tolerance as equal.
		/// </summary>
		public static bool operator ==(Vector3 a, Vector3 b) { return a.x == b.x && a.y == b.y && a.z == b.z; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
		public override bool Equals(object o) { return o is Vector3 && (Vector3)o == this; }
		public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode(); }
		public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color black { get { return new Color(0, 0, 0, 1); } }
	}

	public class Texture : Object
	{
		public int width, height;
		public override string ToString() { return name + " " + width + "x" + height; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Sprite : Object
	{
		public Texture2D texture;
		public Rect textureRect;
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture, textureRect = rect }; }
		public override string ToString() { return (name + " " + (texture == null ? "" : texture.name) + " " + textureRect.width + "x" + textureRect.height).Trim(); }
	}

	public class AudioClip : Object
	{
		public float length;
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	public class Shader : Object
	{
		/// <summary>
		/// Any name gives a shader here, unlike Unity, which gives null for a shader it cannot
		/// find.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		public Shader shader;
		public Texture mainTexture;
	}

	public class Renderer : Component
	{
		public Material material = new Material();
		internal override Component Clone()
		{
			Renderer r = (Renderer)base.Clone();
			r.material = new Material { shader = material.shader, mainTexture = material.mainTexture };
			return r;
		}
		public override string ToString() { return ((material.mainTexture == null ? "" : "shows " + material.mainTexture) + (material.shader == null ? "" : " shader " + material.shader)).Trim(); }
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = new Color(1, 1, 1, 1);
		public override string ToString() { return "sprite " + sprite + " alpha " + color.a; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool isPlaying, mute, playOnAwake;
		public AudioClip oneShot;
		public void Play() { isPlaying = clip != null; }
		public void Stop() { isPlaying = false; oneShot = null; }
		public void PlayOneShot(AudioClip c) { oneShot = c; }
		public override string ToString()
		{
			return ((isPlaying ? "playing " + clip + " " + clip.length + "s" : "") + (oneShot == null ? "" : " one-shot " + oneShot) + (mute ? " muted" : "")).Trim();
		}
	}

	public class AnimationState
	{
		public float speed = 1;
	}

	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public bool isPlaying;
		public void Play() { isPlaying = true; }
		public AnimationState this[string n] { get { if (!states.ContainsKey(n)) states[n] = new AnimationState(); return states[n]; } }
		public override string ToString() { return (isPlaying ? "animation playing" : "") + string.Concat(states.Select(s => " " + s.Key + " speed " + s.Value.speed)); }
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public void SetBool(string n, bool value) { bools[n] = value; }
		public override string ToString() { return string.Join(" ", bools.Select(b => b.Key + "=" + b.Value)); }
	}

	public class Camera : Behaviour { }

	public class Canvas : Behaviour
	{
		public Camera worldCamera;
		public override string ToString() { return worldCamera == null ? "" : "seen through " + worldCamera.name; }
	}

	public class Collider : Component { }

	public enum KeyCode { None, Escape }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum DeviceOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, FaceUp, FaceDown }
	public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }
	public enum FullScreenMovieControlMode { Full, Minimal, CancelOnInput, Hidden }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	/// <summary>The user's hands on the device: the player sets what the next frames read.</summary>
	public static class Input
	{
		public static Touch[] touches = new Touch[0];
		public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static DeviceOrientation deviceOrientation = DeviceOrientation.Portrait;
		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
	}

	public static class Screen
	{
		public static bool autorotateToLandscapeLeft, autorotateToLandscapeRight, autorotateToPortrait = true, autorotateToPortraitUpsideDown;
		public static ScreenOrientation orientation = ScreenOrientation.Portrait;
	}

	public static class Time
	{
		public const float step = 1f / 60;
		public static float timeScale = 1;
		public static float time;
		/// <summary>
		/// Each frame is exactly 1/60 s times timeScale, unlike Unity, where deltaTime follows real
		/// frame time.
		/// </summary>
		public static float deltaTime { get { return step * timeScale; } }
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();
		public static int Range(int min, int max) { return random.Next(min, max); }
	}

	public static class Mathf
	{
		public static float Abs(float f) { return Math.Abs(f); }
		public static float Round(float f) { return (float)Math.Round(f); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Application
	{
		public static void LoadLevel(string name) { Engine.LoadAtEndOfFrame(name); }
		public static void Quit() { Engine.quit = true; }
	}

	public static class Handheld
	{
		public static string movie;
		public static void PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode mode)
		{
			movie = path;
			Debug.Log("full screen movie " + path + " (" + mode + ")");
		}
	}

	public static class SystemInfo
	{
		/// <summary>
		/// The machine's name here, unlike Unity, which gives an identifier for the device.
		/// </summary>
		public static string deviceUniqueIdentifier { get { return Environment.MachineName; } }
	}

	/// <summary>Kept in a file (key, tab, value a line) that the next start reads.</summary>
	public static class PlayerPrefs
	{
		public static string path = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
		static Dictionary<string, string> values;

		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null)
					values = File.Exists(path) ? File.ReadAllLines(path).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
				return values;
			}
		}

		public static string GetString(string key) { string v; return Values.TryGetValue(key, out v) ? v : ""; }
		public static void SetString(string key, string value) { Values[key] = value; }
		/// <summary>
		/// Only Save writes the file here. Unity also writes preferences when the app quits, so
		/// values set without Save are lost here when the process ends.
		/// </summary>
		public static void Save() { File.WriteAllLines(path, Values.Select(p => p.Key + "\t" + p.Value)); }
	}
}

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public Sprite sprite;
		public override string ToString() { return (sprite == null ? "no image" : "image " + sprite) + " in " + ((RectTransform)transform).sizeDelta; }
	}

	public class Text : Behaviour
	{
		public string text = "";
		public override string ToString() { return "\"" + text + "\""; }
	}

	public class RawImage : Behaviour
	{
		public Texture texture;
		public override string ToString() { return "shows " + texture; }
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem : MonoBehaviour
	{
		public static EventSystem current;
		public GameObject currentSelectedGameObject;
		void OnEnable() { current = this; }
	}
}
