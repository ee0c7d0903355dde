// Stand-in for the Unity engine, its UI and ads: the members src/ calls, and Scene.Frame for the player.
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		/// <summary>
		/// The rotation is ignored, and cloned component fields still point where the original's
		/// did, unlike Unity, which remaps references inside the copied object to the copy.
		/// </summary>
		public static GameObject Instantiate(GameObject original, Vector3? position = null, Quaternion rotation = default)
		{
			var copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
			copy.transform.position = position ?? original.transform.position;
			foreach (var c in original.components)
			{
				var part = (Component)c.MemberwiseClone();
				part.gameObject = copy;
				copy.components.Add(part);
			}
			return copy;
		}

		public static void Destroy(GameObject obj, float seconds = 0) => obj.dieAt = Scene.time + seconds;
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public bool activeSelf = true;
		public Transform transform;
		internal List<Component> components = new();
		internal float dieAt = float.MaxValue;

		public GameObject(string name, bool prefab = false)
		{
			this.name = name;
			transform = new() { gameObject = this };
			if (!prefab) Scene.objects.Add(this);
		}

		public void SetActive(bool value) => activeSelf = value;
		/// <summary>
		/// The transform is not in the components list, so GetComponent&lt;Transform&gt;() gives
		/// null here, unlike Unity.
		/// </summary>
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		/// <summary>
		/// Inactive objects are found too, unlike Unity, which finds only active ones.
		/// </summary>
		public static GameObject Find(string name) => Scene.objects.Find(g => g.name == name);

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add(c);
			return c;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public bool CompareTag(string value) => gameObject.tag == value;
	}

	public class Transform : Component { public Vector3 position; }
	public class Collider2D : Component { }
	public class Sprite : Object { }
	public class SpriteRenderer : Component { public Sprite sprite; }

	public class MonoBehaviour : Component
	{
		public void InvokeRepeating(string methodName, float time, float repeatRate) =>
			Scene.repeats.Add(new(this, methodName, repeatRate) { Next = Scene.time + time });
	}

	public static class Scene
	{
		public static List<GameObject> objects = new();
		internal static List<Repeat> repeats = new();
		static HashSet<MonoBehaviour> started = new();
		static HashSet<(GameObject, GameObject)> touching = new();
		static int frame;
		internal static float time => frame * Time.deltaTime;

		internal record Repeat(MonoBehaviour Script, string Method, float Rate) { public float Next; }

		public static void Frame()
		{
			var live = objects.FindAll(g => g.activeSelf);
			var scripts = live.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
			Send(scripts.Where(started.Add), "Start");
			Send(scripts, "Update");
			foreach (var r in repeats.FindAll(r => r.Next <= time + 0.001f))
			{
				r.Next += r.Rate;
				Send([r.Script], r.Method);
			}
			var boxes = live.FindAll(g => g.GetComponent<Collider2D>() != null);
			Send(boxes.Where(g => Near(g, Input.mousePosition, 0.5f)).SelectMany(g => g.components), "OnMouseOver");
			var now = new HashSet<(GameObject, GameObject)>();
			foreach (var a in boxes)
				foreach (var b in boxes)
					if (a != b && Near(a, b.transform.position, 1) && now.Add((a, b)) && !touching.Contains((a, b)))
						Send(a.components, "OnTriggerEnter2D", b.GetComponent<Collider2D>());
			touching = now;
			objects.RemoveAll(g => g.dieAt <= time);
			repeats.RemoveAll(r => !objects.Contains(r.Script.gameObject));
			frame++;
			Input.down = Input.up = false;
		}

		static bool Near(GameObject g, Vector3 p, float r) =>
			Math.Abs(g.transform.position.x - p.x) < r && Math.Abs(g.transform.position.y - p.y) < r;

		static void Send(IEnumerable<Component> parts, string method, params object[] args)
		{
			foreach (var s in parts.OfType<MonoBehaviour>())
				s.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(s, args);
		}
	}

	public struct Vector3(float x, float y)
	{
		public float x = x, y = y;
		public override string ToString() => $"({x}, {y})";
	}

	public struct Vector2(float x, float y)
	{
		public float x = x, y = y;
		public static implicit operator Vector3(Vector2 v) => new(v.x, v.y);
		public static implicit operator Vector2(Vector3 v) => new(v.x, v.y);
	}

	public struct Quaternion { public static Quaternion identity; }

	/// <summary>
	/// Every frame lasts exactly 0.02 seconds here, unlike Unity, where deltaTime varies per frame.
	/// </summary>
	public static class Time { public static float deltaTime = 0.02f; }

	public static class Input
	{
		public static Vector3 mousePosition;
		public static bool down, up;
		/// <summary>
		/// The button argument is ignored here, unlike Unity, which reports each button separately.
		/// </summary>
		public static bool GetMouseButtonDown(int button) => down;
		public static bool GetMouseButtonUp(int button) => up;
	}

	/// <summary>
	/// Points come back unchanged, unlike Unity, which maps screen to world coordinates.
	/// </summary>
	public class Camera { public static Camera main = new(); public Vector3 ScreenToWorldPoint(Vector3 p) => p; }

	public static class Application { public static void OpenURL(string url) => Console.WriteLine("open " + url); }

	public static class PlayerPrefs
	{
		const string path = "PlayerPrefs.txt";
		static Dictionary<string, int> values = File.Exists(path)
			? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new();

		public static int GetInt(string key) => values.GetValueOrDefault(key);
		public static void SetInt(string key, int value) => values[key] = value;
		public static void Save() => File.WriteAllLines(path, values.Select(p => p.Key + "=" + p.Value));
	}
}

namespace UnityEngine.UI
{
	public class Text : Component { public string text; }

	public class Image : Component { public float fillAmount { get; set => field = Math.Clamp(value, 0, 1); } }

	public class Button : Component
	{
		public ButtonClickedEvent onClick = new();

		public class ButtonClickedEvent
		{
			Action listeners;
			public void AddListener(Action call) => listeners += call;
			public void Invoke() => listeners?.Invoke();
		}
	}
}

namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		public static bool IsReady(string placementId = "video") => true;
		public static void Show(string placementId = "video") => Console.WriteLine("ad " + placementId);
	}
}
