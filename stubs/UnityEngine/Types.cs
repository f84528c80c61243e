// Stand-in for the Unity engine's values and components, as far as the game uses them: sounds and
// particles are written to the output instead of played, an Animator keeps its parameters and state.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		/// <summary>
		/// Exact comparison of each component, unlike Unity, whose == also counts vectors a tiny
		/// distance apart as equal.
		/// </summary>
		public static bool operator ==(Vector3 a, Vector3 b) => a.x == b.x && a.y == b.y && a.z == b.z;
		public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
		public override bool Equals(object o) => o is Vector3 v && v == this;
		public override int GetHashCode() => (x, y, z).GetHashCode();
		public override string ToString() => $"({x:0.00}, {y:0.00})";
	}

	public struct Quaternion {
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w) {
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		// Degrees, turned about z, then x, then y.
		public static Quaternion Euler(float x, float y, float z) {
			float r = Mathf.PI / 360;
			float sx = MathF.Sin(x * r), cx = MathF.Cos(x * r), sy = MathF.Sin(y * r), cy = MathF.Cos(y * r), sz = MathF.Sin(z * r), cz = MathF.Cos(z * r);
			return new Quaternion(sx * cy * cz + cx * sy * sz, cx * sy * cz - sx * cy * sz, cx * cy * sz - sx * sy * cz, cx * cy * cz + sx * sy * sz);
		}
	}

	public struct Color {
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public static class Mathf {
		public const float PI = MathF.PI;
		public static float Abs(float f) => MathF.Abs(f);
		public static float Atan2(float y, float x) => MathF.Atan2(y, x);
		public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
		public static float Repeat(float t, float length) => t - MathF.Floor(t / length) * length;
	}

	public static class Random {
		static System.Random random = new System.Random();

		public static void InitState(int seed) {
			random = new System.Random(seed);
		}

		public static float value => (float)random.NextDouble();
		public static float Range(float min, float max) => min + (max - min) * value;
		public static int Range(int min, int max) => random.Next(min, max);
	}

	public static class Time {
		/// <summary>
		/// Fixed at one sixtieth of a second, unlike Unity, where it is the measured length of the
		/// last frame.
		/// </summary>
		public static float deltaTime => 1f / 60;
		public static float time { get; internal set; }
	}

	// The host sets the mouse; a press or a release lasts one frame.
	public static class Input {
		public static bool multiTouchEnabled;
		public static Vector3 mousePosition;
		public static bool buttonDown, buttonUp;
		/// <summary>
		/// The button name is ignored, so every name reads the same flags, unlike Unity, which
		/// throws for a button not set up in its input settings.
		/// </summary>
		public static bool GetButtonDown(string buttonName) => buttonDown;
		public static bool GetButtonUp(string buttonName) => buttonUp;
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine($"[{Time.time:0.00}] {message}");
		}
	}

	// The data folder: GAME_DATA_DIR, or the user's local data folder.
	public static class Application {
		public static string persistentDataPath => Directory.CreateDirectory(Environment.GetEnvironmentVariable("GAME_DATA_DIR")
			?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "harisen")).FullName;
	}

	public static class JsonUtility {
		static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
		public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);
		public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
	}

	// Loads from the Resources folder copied beside the program; null when there is no such file.
	public static class Resources {
		public static T Load<T>(string path) where T : Object, new() {
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
			if (file == null) return null;
			T asset = new T { name = Path.GetFileName(path) };
			if (asset is TextAsset text) text.text = File.ReadAllText(file);
			return asset;
		}
	}

	public class Sprite : Object { }

	public class AudioClip : Object { }

	public class TextAsset : Object {
		public string text;
	}

	public class Material {
		public Vector2 textureOffset;

		/// <summary>
		/// The property name is ignored and one offset is kept for the whole material, unlike
		/// Unity, which sets only the named texture.
		/// </summary>
		public void SetTextureOffset(string propertyName, Vector2 offset) {
			textureOffset = offset;
		}
	}

	public class Renderer : Component {
		public string sortingLayerName;
		public Material sharedMaterial = new Material();
	}

	public class SpriteRenderer : Renderer {
		public Sprite sprite;
		public Color color = new Color(1, 1, 1, 1);
		public int sortingOrder;
	}

	public class CanvasGroup : Component {
		public float alpha = 1;
	}

	public class AudioSource : Behaviour {
		public void PlayOneShot(AudioClip clip) {
			Debug.Log("sound " + clip.name);
		}
	}

	public class ParticleSystem : Component {
		public void Play() {
			Debug.Log("particles " + gameObject.name + " on");
		}

		public void Stop() {
			Debug.Log("particles " + gameObject.name + " off");
		}
	}

	public struct AnimatorStateInfo {
		public int shortNameHash;
		public float normalizedTime;
	}

	public class Animator : Behaviour {
		// What the scene's clips do when a parameter is set: handed in by the scene.
		public Action<string> clips;
		readonly Dictionary<string, bool> parameters = new Dictionary<string, bool>();
		AnimatorStateInfo state;

		public void SetBool(string name, bool value) {
			parameters[name] = value;
			clips?.Invoke(name);
		}

		public bool GetBool(string name) => parameters.TryGetValue(name, out bool value) && value;

		/// <summary>
		/// The trigger stays true until set otherwise, unlike Unity, which resets a trigger once a
		/// transition uses it.
		/// </summary>
		public void SetTrigger(string name) {
			parameters[name] = true;
			clips?.Invoke(name);
		}

		public void Play(int stateNameHash, int layer, float normalizedTime) {
			state.shortNameHash = stateNameHash;
			state.normalizedTime = normalizedTime;
		}

		// Nothing plays by itself here: the pose changes only through Play.
		public void Stop() { }

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => state;
	}

	public class Collider2D : Behaviour {
		public bool isTrigger;
	}

	public class BoxCollider2D : Collider2D {
		public Vector2 size = new Vector2(1, 1);

		internal bool Overlaps(BoxCollider2D other) {
			Vector3 a = transform.position, b = other.transform.position;
			return MathF.Abs(a.x - b.x) * 2 < size.x + other.size.x && MathF.Abs(a.y - b.y) * 2 < size.y + other.size.y;
		}
	}

	public class Collision2D {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
	}

	// Orthographic, on a 1280x720 screen.
	public class Camera : Behaviour {
		public float orthographicSize = 5;

		/// <summary>
		/// Looks the camera up by object name, unlike Unity, which finds it by the MainCamera tag.
		/// </summary>
		public static Camera main => GameObject.Find("Main Camera")?.GetComponent<Camera>();

		public Vector3 ViewportToWorldPoint(Vector3 position) {
			float height = orthographicSize * 2;
			return new Vector3(transform.position.x + (position.x - 0.5f) * height * 16 / 9, transform.position.y + (position.y - 0.5f) * height, 0);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position) {
			return ViewportToWorldPoint(new Vector3(position.x / 1280, position.y / 720, 0));
		}
	}
}

namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text = "";
	}

	public class Image : Behaviour {
		public Sprite sprite;
		public Color color = new Color(1, 1, 1, 1);
	}
}
