// Stand-in for the UnityEngine engine: the members that the scripts call, doing the engine's work they
// rely on. What a player would see or hear is printed with the time and kept in Application.log.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class HideInInspector : System.Attribute {}
	public enum Space { World, Self }
	public enum ScaleMode { StretchToFill }
	public enum KeyCode { Space, Escape, Return, KeypadEnter, R, W, Mouse0, Mouse1 }

	public class Object
	{
		public string name;

		/// <summary>
		/// Only a null reference counts as false in this stub; Unity also treats a destroyed object
		/// as false.
		/// </summary>
		public static implicit operator bool (Object exists) => (object)exists != null;

		public static T[] FindObjectsOfType<T> () where T : Object =>
			Application.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();

		public static T FindObjectOfType<T> () where T : Object => FindObjectsOfType<T>().FirstOrDefault();
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		public Transform transform;
		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy => activeSelf && (!transform.parent || transform.parent.gameObject.activeInHierarchy);

		public GameObject (string name){
			this.name = name;
			Application.objects.Add(this);
			transform = AddComponent<Transform>();
		}

		public T AddComponent<T> () where T : Component, new(){
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T> () => components.OfType<T>().FirstOrDefault();

		/// <summary>
		/// Hiding calls no OnDisable and stops none of the object's coroutines here, unlike Unity,
		/// which does both.
		/// </summary>
		public void SetActive (bool value){
			if (value == activeSelf) return;
			activeSelf = value;
			Application.Report((value ? "show " : "hide ") + name);
			if (activeInHierarchy) Application.Enable(this);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public T GetComponent<T> () => gameObject.GetComponent<T>();
	}

	public class MonoBehaviour : Component
	{
		internal bool awake, started;

		public Coroutine StartCoroutine (IEnumerator routine) => new Coroutine(routine);

		public Coroutine StartCoroutine (string methodName) => Call(methodName) is IEnumerator routine ? StartCoroutine(routine) : null;

		/// <summary>
		/// GetMethod finds only public methods, so a private Start, Update or OnGUI is never called
		/// in this stub, while Unity calls these messages whatever their access.
		/// </summary>
		internal object Call (string methodName) => GetType().GetMethod(methodName)?.Invoke(this, null);
	}

	public class Coroutine
	{
		IEnumerator routine;
		internal float resumeTime;

		internal Coroutine (IEnumerator routine){
			this.routine = routine;
			Application.coroutines.Add(this);
			Resume();
		}

		internal void Resume (){
			// Any yielded value but WaitForSeconds, a Coroutine included, resumes in the next
			// frame; Unity waits for a yielded Coroutine to finish.
			if (routine.MoveNext()) resumeTime = Time.time + (routine.Current is WaitForSeconds wait ? wait.seconds : 0.01f);
			else Application.coroutines.Remove(this);
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds (float seconds){ this.seconds = seconds; }
	}

	public class Transform : Component, IEnumerable
	{
		public Transform parent;
		public Vector3 localPosition, localScale = new Vector3(1, 1, 1);
		public Quaternion localRotation = new Quaternion(0, 0, 0, 1);

		public IEnumerator GetEnumerator () => Application.objects.Select(o => o.transform).Where(t => t.parent == this).GetEnumerator();

		public Vector3 position {
			get => parent ? parent.position + parent.rotation * localPosition : localPosition;
			set => localPosition = parent ? Quaternion.Inverse(parent.rotation) * (value - parent.position) : value;
		}

		public Quaternion rotation {
			get => parent ? parent.rotation * localRotation : localRotation;
			set => localRotation = parent ? Quaternion.Inverse(parent.rotation) * value : value;
		}

		public Vector3 localEulerAngles => localRotation.eulerAngles;
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 forward => rotation * new Vector3(0, 0, 1);

		// The scripts move and turn in Space.Self alone: along the object's own axes.
		public void Translate (float x, float y, float z, Space relativeTo) => position += rotation * new Vector3(x, y, z);

		public void Rotate (float xAngle, float yAngle, float zAngle, Space relativeTo) => localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);

		public void LookAt (Transform target){
			Vector3 direction = target.position - position;
			eulerAngles = new Vector3(-System.MathF.Asin(direction.y / direction.magnitude), System.MathF.Atan2(direction.x, direction.z), 0) * Mathf.Rad2Deg;
		}
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3 (float x, float y, float z){ this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3(0, 0, 0);
		public float magnitude => System.MathF.Sqrt(Dot(this, this));
		public static float Dot (Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => a + b * -1;
		public static Vector3 operator * (Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator * (float d, Vector3 a) => a * d;
		public static Vector3 Lerp (Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp01(t);

		public static Vector3 MoveTowards (Vector3 current, Vector3 target, float maxDistanceDelta){
			Vector3 toTarget = target - current;
			float distance = toTarget.magnitude;
			return distance <= maxDistanceDelta ? target : current + toTarget * (maxDistanceDelta / distance);
		}
	}

	// Euler angles in degrees, applied Z, then X, then Y, as Unity does.
	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion (float x, float y, float z, float w){ this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion Inverse (Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

		public static Quaternion operator * (Quaternion a, Quaternion b) => new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

		public static Vector3 operator * (Quaternion rotation, Vector3 point){
			Quaternion turned = rotation * new Quaternion(point.x, point.y, point.z, 0) * Inverse(rotation);
			return new Vector3(turned.x, turned.y, turned.z);
		}

		public static Quaternion Euler (float x, float y, float z) => Axis(0, 1, 0, y) * Axis(1, 0, 0, x) * Axis(0, 0, 1, z);
		public static Quaternion Euler (Vector3 euler) => Euler(euler.x, euler.y, euler.z);

		static Quaternion Axis (float x, float y, float z, float angle){
			float half = angle * Mathf.Deg2Rad / 2, sin = System.MathF.Sin(half);
			return new Quaternion(x * sin, y * sin, z * sin, System.MathF.Cos(half));
		}

		public Vector3 eulerAngles => new Vector3(
			Degrees(System.MathF.Asin(Mathf.Clamp(2 * (w * x - y * z), -1, 1))),
			Degrees(System.MathF.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y))),
			Degrees(System.MathF.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z))));

		static float Degrees (float radians){
			float degrees = radians * Mathf.Rad2Deg % 360;
			return degrees < 0 ? degrees + 360 : degrees;
		}
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color (float r, float g, float b, float a = 1){ this.r = r; this.g = g; this.b = b; this.a = a; }
		public static readonly Color white = new Color(1, 1, 1), black = new Color(0, 0, 0);
		public static Color Lerp (Color a, Color b, float t) =>
			new Color(Mathf.Lerp(a.r, b.r, t), Mathf.Lerp(a.g, b.g, t), Mathf.Lerp(a.b, b.b, t), Mathf.Lerp(a.a, b.a, t));
	}

	public struct Rect { public Rect (float x, float y, float width, float height){} }

	public struct Resolution { public int width, height; }

	public static class Mathf
	{
		public const float Deg2Rad = System.MathF.PI / 180, Rad2Deg = 180 / System.MathF.PI;
		public static float Sin (float f) => System.MathF.Sin(f);
		public static float Lerp (float a, float b, float t) => a + (b - a) * Clamp01(t);
		public static float MoveTowards (float current, float target, float maxDelta) =>
			System.Math.Abs(target - current) <= maxDelta ? target : current + System.Math.Sign(target - current) * maxDelta;
		public static float Clamp (float value, float min, float max) => value < min ? min : value > max ? max : value;
		public static float Clamp01 (float value) => Clamp(value, 0, 1);
	}

	public static class Random
	{
		/// <summary>
		/// The fixed seed repeats the same numbers in every run, unlike Unity, which seeds its
		/// generator differently at each start.
		/// </summary>
		static System.Random generator = new System.Random(1);
		public static float value => (float)generator.NextDouble();
		public static float Range (float min, float max) => min + value * (max - min);
		public static int Range (int min, int max) => generator.Next(min, max);
	}

	public static class Time
	{
		public static float time, deltaTime = 0.02f;
		public static int frameCount;
	}

	public static class Input
	{
		static KeyCode[] held = {};
		internal static bool pressed;
		static float mouseX, mouseY;

		// The host's part: keys down in the next frame and held, the mouse's move each frame
		public static void Set (float mouseX, float mouseY, params KeyCode[] keys){
			Input.mouseX = mouseX;
			Input.mouseY = mouseY;
			held = keys;
			pressed = true;
		}

		public static bool GetKey (KeyCode key) => held.Contains(key);
		/// <summary>
		/// A key held across lines counts as pressed again in the first frame of each line, not
		/// only when it goes down as in Unity.
		/// </summary>
		public static bool GetKeyDown (KeyCode key) => pressed && GetKey(key);
		public static bool anyKeyDown => pressed && held.Length > 0;
		public static float GetAxisRaw (string axisName) => axisName == "Mouse X" ? mouseX : axisName == "Mouse Y" ? mouseY : 0;
	}

	public static class Screen
	{
		public static Resolution[] resolutions = { new Resolution { width = 800, height = 600 },
			new Resolution { width = 1280, height = 720 }, new Resolution { width = 1920, height = 1080 } };
		public static int width = 1280, height = 720;
		public static bool fullScreen = true, lockCursor;

		/// <summary>
		/// Screen.width and height keep their values here, while Unity changes them to the new
		/// size.
		/// </summary>
		public static void SetResolution (int width, int height, bool fullscreen){
			fullScreen = fullscreen;
			Application.Report($"resolution {width}x{height} " + (fullscreen ? "full screen" : "window"));
		}
	}

	public class Texture2D : Object {}

	public static class GUI
	{
		public static Color color = Color.white;
		public static void DrawTexture (Rect position, Texture2D image) => Application.drawn.Add(image.name);
		public static void DrawTexture (Rect position, Texture2D image, ScaleMode scaleMode, bool alphaBlend) => DrawTexture(position, image);
	}

	public static class Graphics
	{
		public static void DrawTexture (Rect screenRect, Texture2D texture) => GUI.DrawTexture(screenRect, texture);
	}

	public class AudioClip : Object { public float length; }

	public static class AudioListener { public static float volume = 1; }

	public class AudioSource : Component
	{
		public float volume = 1, pitch = 1;
		public AudioClip clip;
		public bool playOnAwake;
		public void PlayOneShot (AudioClip clip, float volumeScale = 1) => Application.Report($"sound {gameObject.name} {clip.name}");
		public void Play () => PlayOneShot(clip);
		public void Stop () => Application.Report("stop " + gameObject.name);
	}

	public class Light : Component
	{
		bool on = true;
		public Color color;
		public float intensity;
		public bool enabled {
			get => on;
			set { if (value != on) Application.Report($"light {gameObject.name} " + (value ? "on" : "off")); on = value; }
		}
	}

	public class Material : Object
	{
		Dictionary<string, float> floats = new Dictionary<string, float>();
		public void SetFloat (string name, float value) => floats[name] = value;
		public float GetFloat (string name) => floats.GetValueOrDefault(name);
	}

	public class Renderer : Component { public Material material; }

	public static class RenderSettings
	{
		public static Material skybox;
		public static Color ambientLight;
	}

	public class Rigidbody : Component
	{
		public Quaternion rotation => transform.rotation;
		public void MoveRotation (Quaternion rot) => transform.rotation = rot;
	}

	public class Camera : Component
	{
		float fieldOfView = 60;
		/// <summary>
		/// Takes the first camera in an active object, without the MainCamera tag check that Unity
		/// makes.
		/// </summary>
		public static Camera main => FindObjectOfType<Camera>();
		public float fov {
			get => fieldOfView;
			set { if (value != fieldOfView) Application.Report("fov " + value); fieldOfView = value; }
		}
	}

	public class ParticleSystem : Component
	{
		public void Play () => Application.Report("particles " + gameObject.name);
	}

	public class Collider : Component {}
	public class SphereCollider : Collider { public float radius = 0.5f; }
	public struct RaycastHit { public Collider collider; }

	public static class Physics
	{
		/// <summary>
		/// Only sphere colliders are hit, and their radius ignores the object's scale; Unity tests
		/// every collider type and scales the radius.
		/// </summary>
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance){
			hitInfo = new RaycastHit();
			direction = direction * (1 / direction.magnitude);
			foreach (SphereCollider sphere in Object.FindObjectsOfType<SphereCollider>()) {
				Vector3 fromCenter = origin - sphere.transform.position;
				float along = Vector3.Dot(fromCenter, direction);
				float square = along * along - Vector3.Dot(fromCenter, fromCenter) + sphere.radius * sphere.radius;
				float distance = -along - System.MathF.Sqrt(square);
				if (square >= 0 && distance >= 0 && distance <= maxDistance) {
					maxDistance = distance;
					hitInfo.collider = sphere;
				}
			}
			return hitInfo.collider;
		}
	}

	public static class Debug
	{
		public static void Log (object message) => Application.Report("log " + message);
	}

	public static class Application
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static SortedSet<string> drawn = new SortedSet<string>();
		static string levelToLoad, gui = "";
		static bool building;

		// The host's part: the scenes' builders, what was reported, whether Quit was called
		public static Dictionary<string, System.Action> scenes = new Dictionary<string, System.Action>();
		public static List<string> log = new List<string>();
		public static bool quit;

		public static void LoadLevel (string name) => levelToLoad = name;

		public static void Quit (){
			Report("Quit");
			quit = true;
		}

		internal static void Report (string line){
			if (building) return;
			log.Add(line);
			System.Console.WriteLine($"{Time.time,7:0.00} {line}");
		}

		// The host's part: the frames of so many seconds, one at least, until Quit
		public static void Step (float seconds){
			for (int frames = System.Math.Max(1, (int)System.Math.Round(seconds / Time.deltaTime)); frames > 0 && !quit; frames--) {
				Time.time = ++Time.frameCount * Time.deltaTime;
				// deltaTime never changes and FixedUpdate runs exactly once before Update each
				// frame; in Unity deltaTime varies and FixedUpdate may run zero or several times a
				// frame.
				foreach (string message in new[] { "FixedUpdate", "Update" }) {
					foreach (MonoBehaviour behaviour in Object.FindObjectsOfType<MonoBehaviour>()) {
						if (!behaviour.started) behaviour.Call("Start");
						behaviour.started = true;
						behaviour.Call(message);
					}
				}
				foreach (Coroutine coroutine in coroutines.ToArray()) {
					if (coroutine.resumeTime <= Time.time + 0.001f) coroutine.Resume();
				}
				drawn.Clear();
				foreach (MonoBehaviour behaviour in Object.FindObjectsOfType<MonoBehaviour>()) behaviour.Call("OnGUI");
				string textures = string.Join(" ", drawn);
				if (textures != gui) Report("gui " + (gui = textures));
				Input.pressed = false;
				if (levelToLoad != null) Load();
			}
		}

		static void Load (){
			Report("load " + levelToLoad);
			objects.Clear();
			coroutines.Clear();
			gui = "";
			building = true;
			scenes[levelToLoad]();
			building = false;
			levelToLoad = null;
			foreach (GameObject root in objects.ToArray()) {
				if (!root.transform.parent && root.activeSelf) Enable(root);
			}
		}

		// Awake once and OnEnable for an object that is shown and its active children
		internal static void Enable (GameObject shown){
			foreach (Component component in shown.components) {
				if (component is MonoBehaviour behaviour) {
					if (!behaviour.awake) behaviour.Call("Awake");
					behaviour.awake = true;
					behaviour.Call("OnEnable");
				}
				if (component is AudioSource source && source.playOnAwake) source.Play();
			}
			foreach (Transform child in shown.transform) {
				if (child.gameObject.activeSelf) Enable(child.gameObject);
			}
		}
	}
}
