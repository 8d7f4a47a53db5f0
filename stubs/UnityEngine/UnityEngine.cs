// A plain stand-in for the Unity engine (4.x API), not the engine itself: only the members that the
// game's scripts, the example and the tests call. It runs the frame loop, messages, coroutines, box
// collisions, mouse and touch input, GUI clicks, scene loads and saved ints; it renders nothing, has
// no physics but box overlap and plays no sound (a line says which clip plays).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

public struct Vector2 {
	public float x, y;
	public Vector2(float x, float y) { this.x = x; this.y = y; }
	public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
}

public struct Vector3 {
	public float x, y, z;
	public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
	public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
}

public struct Rect {
	public float x, y, width, height;
	public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
}

public struct Touch { public Vector2 position, deltaPosition; }
public struct Ray { public Vector3 origin; }
public struct RaycastHit { }

public static class Mathf {
	public static float Clamp(float value, float min, float max) => Math.Max(min, Math.Min(max, value));
}

public class Object {
	public string name;
	// The object leaves the scene at the end of the frame.
	public static void Destroy(GameObject obj) { Engine.destroyed.Add(obj); }
}

public class Texture : Object { }
public class AudioClip : Object { }
public class GUIStyle { }
public class Collision { public GameObject gameObject; }

public class WaitForSeconds {
	internal readonly float seconds;
	public WaitForSeconds(float seconds) { this.seconds = seconds; }
}

public class GameObject : Object {
	public int layer;
	public readonly Transform transform;
	internal readonly List<Component> components = new List<Component>();
	internal readonly Renderer renderer = new Renderer();
	internal readonly AudioSource audio = new AudioSource();
	internal readonly Animation animation = new Animation();

	public GameObject(string name) {
		this.name = name;
		transform = AddComponent<Transform>();
		Engine.objects.Add(this);
	}

	public T AddComponent<T>() where T : Component, new() {
		T component = new T { gameObject = this };
		components.Add(component);
		return component;
	}

	public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

	public static GameObject Find(string name) => Engine.objects.Find(o => o.name == name);

	public void SendMessage(string methodName) {
		if (!Engine.Call(this, methodName))
			Console.WriteLine("Error: SendMessage " + methodName + " has no receiver on " + name);
	}
}

public class Component : Object {
	public GameObject gameObject { get; internal set; }
	public Transform transform => gameObject.transform;
	public Renderer renderer => gameObject.renderer;
	public AudioSource audio => gameObject.audio;
	public Animation animation => gameObject.animation;
}

public class Transform : Component {
	Vector3 local;
	Transform parentTransform;
	public Vector3 localScale = new Vector3(1, 1, 1);

	// A child keeps its offset from its parent.
	public Vector3 position {
		get => parentTransform == null ? local : parentTransform.position + local;
		set => local = parentTransform == null ? value : value - parentTransform.position;
	}

	public Transform parent {
		get => parentTransform;
		set { Vector3 world = position; parentTransform = value; position = world; }
	}
}

public class GUIText : Component { public string text; }

public class MonoBehaviour : Component {
	internal bool started;
	public static void print(object message) { Console.WriteLine(message); }
}

public class Renderer { public readonly Material material = new Material(); }

public class Material {
	readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
	readonly Dictionary<string, Vector2> scales = new Dictionary<string, Vector2>();
	public Texture mainTexture;
	public void SetTextureOffset(string propertyName, Vector2 offset) { offsets[propertyName] = offset; }
	public void SetTextureScale(string propertyName, Vector2 scale) { scales[propertyName] = scale; }
	public Vector2 GetTextureOffset(string propertyName) => offsets.GetValueOrDefault(propertyName);
	public Vector2 GetTextureScale(string propertyName) => scales.GetValueOrDefault(propertyName);
}

public class AudioSource {
	public void PlayOneShot(AudioClip clip) { Console.WriteLine("sound " + clip?.name + " plays"); }
}

public class Animation {
	string playing;
	public void CrossFade(string animation) { playing = animation; }
	public bool IsPlaying(string name) => playing == name;
}

public static class Time {
	public static float time => Engine.frame / 60f;
	public static float deltaTime => 1 / 60f;
}

public static class Screen {
	public const int width = 800, height = 600;
}

public static class PlayerPrefs {
	// Kept for the life of the process.
	static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
	public static void SetInt(string key, int value) { ints[key] = value; }
	public static int GetInt(string key) => ints.GetValueOrDefault(key);
}

public static class Input {
	// The host sets these for the coming frame; the buttons and touches hold for that frame only.
	public static bool mouseDown, mouseUp;
	public static Vector3 mousePosition;
	public static Touch[] touches = new Touch[0];
	public static int touchCount => touches.Length;
	public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
	public static bool GetMouseButtonUp(int button) => button == 0 && mouseUp;
	public static Touch GetTouch(int index) => touches[index];
}

public static class GUI {
	// The controls drawn in the last frame, on the screen (origin top left), for the host to show.
	public static readonly List<(string kind, Rect rect, string content)> drawn = new List<(string, Rect, string)>();
	static readonly Stack<Rect> groups = new Stack<Rect>();

	public static void BeginGroup(Rect position) { groups.Push(Place(position)); }
	public static void EndGroup() { groups.Pop(); }
	public static void Box(Rect position, Texture image, GUIStyle style) { Draw("Box", position, image?.name); }
	public static void Label(Rect position, string text, GUIStyle style) { Draw("Label", position, text); }

	// True in the frame in which the mouse button goes down inside it.
	public static bool Button(Rect position, Texture image, GUIStyle style) {
		Rect r = Draw("Button", position, image?.name);
		float x = Input.mousePosition.x, y = Screen.height - Input.mousePosition.y;
		return Input.GetMouseButtonDown(0) && x >= r.x && x < r.x + r.width && y >= r.y && y < r.y + r.height;
	}

	static Rect Place(Rect r) {
		if (groups.Count > 0) { r.x += groups.Peek().x; r.y += groups.Peek().y; }
		return r;
	}

	static Rect Draw(string kind, Rect position, string content) {
		Rect r = Place(position);
		drawn.Add((kind, r, content));
		return r;
	}
}

// One fixed orthographic camera: the screen's centre at world 0,0, one unit a pixel, looking along +z
// from z = -10.
public class Camera {
	public static readonly Camera main = new Camera();
	public Ray ScreenPointToRay(Vector3 position) =>
		new Ray { origin = new Vector3(position.x - Screen.width / 2, position.y - Screen.height / 2, -10) };
}

public static class Physics {
	// A hit is an object whose box lies under the point within maxDistance, on a layer in the mask.
	public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) {
		hitInfo = new RaycastHit();
		return Engine.objects.Any(o => (layerMask & 1 << o.layer) != 0 && Engine.Under(o, ray.origin, maxDistance));
	}
}

public static class Application {
	public static int targetFrameRate;
	public static int loadedLevel { get; internal set; }
	public static string loadedLevelName => Engine.scenes[loadedLevel].name;
	public static void LoadLevel(string name) { Request(Array.FindIndex(Engine.scenes, s => s.name == name), name); }
	public static void LoadLevel(int index) { Request(index, index.ToString()); }

	// The load takes effect at the end of the frame.
	static void Request(int index, string level) {
		if (index < 0 || index >= Engine.scenes.Length) Console.WriteLine("Error: level " + level + " is not in the build");
		else Engine.next = index;
	}
}

// The host's side: the scenes in build order, the scene's objects and the frame loop.
public static class Engine {
	class Routine { public MonoBehaviour owner; public IEnumerator body; public int frame; public float due; }

	internal static (string name, Action create)[] scenes = { };
	public static readonly List<GameObject> objects = new List<GameObject>();
	internal static readonly List<GameObject> destroyed = new List<GameObject>();
	internal static int frame;
	internal static int? next;
	static readonly List<Routine> routines = new List<Routine>();
	static HashSet<(GameObject, GameObject)> touching = new HashSet<(GameObject, GameObject)>();

	// Starts the clock and loads the first scene; objects made afterwards join the loaded scene.
	public static void Start(params (string name, Action create)[] buildScenes) {
		scenes = buildScenes;
		frame = 0;
		Leave();
		if (scenes.Length > 0) Load(0);
	}

	public static void Frame() {
		frame++;
		foreach (MonoBehaviour b in Behaviours().Where(b => !b.started)) { b.started = true; Call(b, "Start"); }
		foreach (MonoBehaviour b in Behaviours()) Call(b, "Update");
		foreach (MonoBehaviour b in Behaviours()) Call(b, "FixedUpdate");
		Collide();
		// A thousandth of a second absorbs the float rounding of the clock.
		foreach (Routine r in routines.ToList().Where(r => frame > r.frame && Time.time >= r.due - 0.001f)) Step(r);
		GUI.drawn.Clear();
		foreach (MonoBehaviour b in Behaviours()) Call(b, "OnGUI");
		objects.RemoveAll(destroyed.Contains);
		destroyed.Clear();
		routines.RemoveAll(r => !objects.Contains(r.owner.gameObject));
		if (next != null) Load(next.Value);
		Input.mouseDown = Input.mouseUp = false;
		Input.touches = new Touch[0];
	}

	static void Leave() {
		objects.Clear();
		destroyed.Clear();
		routines.Clear();
		touching.Clear();
		next = null;
	}

	static void Load(int index) {
		Leave();
		Application.loadedLevel = index;
		scenes[index].create?.Invoke();
		Console.WriteLine("Loaded level " + index + " \"" + scenes[index].name + "\"");
	}

	static List<MonoBehaviour> Behaviours() => objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

	// Calls the method of that name, whatever its access, on every behaviour of the object; one that
	// returns IEnumerator runs as a coroutine. False when no behaviour has it.
	internal static bool Call(GameObject target, string methodName, params object[] args) =>
		target.components.OfType<MonoBehaviour>().ToList().Count(b => Call(b, methodName, args)) > 0;

	static bool Call(MonoBehaviour b, string methodName, params object[] args) {
		MethodInfo method = b.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		if (method == null) return false;
		if (method.Invoke(b, method.GetParameters().Length == 0 ? null : args) is IEnumerator body)
			Step(new Routine { owner = b, body = body });
		return true;
	}

	// Runs a coroutine to its next yield: a WaitForSeconds resumes once it has passed, any other the
	// next frame.
	static void Step(Routine r) {
		routines.Remove(r);
		if (!r.body.MoveNext()) return;
		r.frame = frame;
		r.due = Time.time + (r.body.Current is WaitForSeconds wait ? wait.seconds : 0);
		routines.Add(r);
	}

	// OnCollisionEnter goes to both objects in the frame in which their boxes begin to overlap.
	static void Collide() {
		var now = new HashSet<(GameObject, GameObject)>();
		List<GameObject> list = objects.ToList();
		for (int i = 0; i < list.Count; i++)
			for (int j = i + 1; j < list.Count; j++)
				if (Overlap(list[i].transform, list[j].transform) && now.Add((list[i], list[j])) && !touching.Contains((list[i], list[j]))) {
					Call(list[i], "OnCollisionEnter", new Collision { gameObject = list[j] });
					Call(list[j], "OnCollisionEnter", new Collision { gameObject = list[i] });
				}
		touching = now;
	}

	// A box is the position plus or minus |localScale| / 2.
	static bool Overlap(Transform a, Transform b) {
		Vector3 p = a.position, q = b.position, s = a.localScale, t = b.localScale;
		return Within(p.x, q.x, Math.Abs(s.x) + Math.Abs(t.x)) && Within(p.y, q.y, Math.Abs(s.y) + Math.Abs(t.y))
			&& Within(p.z, q.z, Math.Abs(s.z) + Math.Abs(t.z));
	}

	internal static bool Under(GameObject o, Vector3 point, float maxDistance) {
		Vector3 p = o.transform.position, s = o.transform.localScale;
		return Within(p.x, point.x, Math.Abs(s.x)) && Within(p.y, point.y, Math.Abs(s.y))
			&& p.z + Math.Abs(s.z) / 2 > point.z && p.z - Math.Abs(s.z) / 2 - point.z <= maxDistance;
	}

	// True when a and b are closer than half of span.
	static bool Within(float a, float b, float span) => Math.Abs(a - b) < span / 2;
}

}
