// Stand-in for the Unity engine (UnityEngine), not a rebuild of it: objects and components, the
// frame loop (EngineLoop), Invoke, coroutines, scene loading, PlayerPrefs kept in a file, Input fed
// by the host, Time, assets as blank placeholders, and WWW over HTTP on this machine only. It holds
// only what the game's scripts, GameController, the host and the tests call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public class Object
	{
		internal bool bDestroyed;
		public string name;

		// A destroyed object compares equal to null and converts to false, as in Unity.
		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.bDestroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool bNullA = !a, bNullB = !b;
			return bNullA || bNullB ? bNullA && bNullB : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static void Destroy(Object o)
		{
			if (o is GameObject go) go.DestroyTree();
			else if (o is Component c) { c.bDestroyed = true; c.gameObject.components.Remove(c); }
			else if (o) o.bDestroyed = true;
		}

		public static void DontDestroyOnLoad(Object o)
		{
			GameObject go = o as GameObject ?? ((Component)o).gameObject;
			go.Root.bKeep = true;
		}

		public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }

		// Active objects only, in the order they were made.
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
		}
	}

	public sealed class GameObject : Object
	{
		internal static List<GameObject> all = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		internal bool bKeep;
		bool bActive = true;
		public int layer;
		public Transform transform { get; }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.Attach(this);
			all.Add(this);
		}

		public bool activeSelf { get { return bActive; } }
		public bool activeInHierarchy { get { return bActive && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public void SetActive(bool value) { bActive = value; }

		public T GetComponent<T>() where T : class { return components.OfType<T>().FirstOrDefault(); }

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.Attach(this);
			EngineLoop.Added(c);
			return c;
		}

		// Calls the named method, private too, on each component that has it.
		public void SendMessage(string methodName)
		{
			bool bReceived = false;
			foreach (Component c in components.ToArray()) bReceived |= EngineLoop.Call(c, methodName);
			if (!bReceived) Debug.Log("SendMessage " + methodName + " has no receiver!");
		}

		// Active objects only; the one made first wins.
		public static GameObject Find(string name) { return all.FirstOrDefault(g => g.name == name && g.activeInHierarchy); }

		internal GameObject Root { get { return transform.parent == null ? this : transform.parent.gameObject.Root; } }

		internal void DestroyTree()
		{
			foreach (GameObject child in all.Where(g => g.transform.parent == transform).ToList()) child.DestroyTree();
			bDestroyed = true;
			foreach (Component c in components) { c.bDestroyed = true; EngineLoop.Call(c, "OnDestroy"); }
			all.Remove(this);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; private set; }
		public Transform transform { get { return gameObject.transform; } }

		internal void Attach(GameObject go)
		{
			gameObject = go;
			name = go.name;
			go.components.Add(this);
		}

		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
		public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Transform parent;
	}

	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition;
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool bAwoken, bStarted;

		// Runs the method after the given seconds of scaled time.
		public void Invoke(string methodName, float time) { EngineLoop.invokes.Add(new EngineLoop.Pending { owner = this, method = methodName, at = Time.time + time }); }

		public void StartCoroutine(IEnumerator routine)
		{
			EngineLoop.Routine r = new EngineLoop.Routine { owner = this, routine = routine };
			EngineLoop.routines.Add(r);
			r.Step();
		}
	}

	// The frame loop: the host and the tests run frames and load scenes through it.
	public static class EngineLoop
	{
		internal class Pending { public MonoBehaviour owner; public string method; public float at; }

		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator routine;
			object wait;

			public void Step()
			{
				if (!owner) { routines.Remove(this); return; }
				if (!owner.gameObject.activeInHierarchy) return;
				if (wait is WWW www && !www.isDone || wait is AsyncOperation op && !op.isDone) return;
				bool bMore = false;
				Guard("a coroutine of " + owner.name, () => bMore = routine.MoveNext());
				if (!bMore) { routines.Remove(this); return; }
				wait = routine.Current;
			}
		}

		internal static List<Pending> invokes = new List<Pending>();
		internal static List<Routine> routines = new List<Routine>();
		static List<MonoBehaviour> toWake;
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		// Exceptions thrown by the scripts: logged, and kept for the tests.
		public static readonly List<Exception> Errors = new List<Exception>();

		// While a scene is built, Awake waits until all of its objects and their values are set.
		internal static void Build(Action builder)
		{
			toWake = new List<MonoBehaviour>();
			builder();
			List<MonoBehaviour> list = toWake;
			toWake = null;
			foreach (MonoBehaviour mb in list) Wake(mb);
		}

		internal static void Added(Component c)
		{
			if (!(c is MonoBehaviour mb)) return;
			if (toWake != null) toWake.Add(mb);
			else Wake(mb);
		}

		static void Wake(MonoBehaviour mb)
		{
			if (mb.bAwoken || !Live(mb)) return;
			mb.bAwoken = true;
			Call(mb, "Awake");
		}

		static bool Live(MonoBehaviour mb) { return mb && mb.enabled && mb.gameObject.activeInHierarchy; }

		// False when the target has no such method.
		internal static bool Call(object target, string method)
		{
			Type type = target.GetType();
			if (!methods.TryGetValue((type, method), out MethodInfo m))
			{
				for (Type t = type; t != null && m == null; t = t.BaseType)
					m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				methods[(type, method)] = m;
			}
			if (m != null) Guard(type.Name + "." + method, () =>
			{
				if (m.Invoke(target, null) is IEnumerator routine) ((MonoBehaviour)target).StartCoroutine(routine);
			});
			return m != null;
		}

		// As in Unity, an exception in a script is logged and the game goes on.
		internal static void Guard(string what, Action action)
		{
			try
			{
				action();
			}
			catch (Exception e)
			{
				Exception inner = e is TargetInvocationException ? e.InnerException : e;
				Debug.Log("Exception in " + what + ": " + inner);
				Errors.Add(inner);
			}
		}

		static List<MonoBehaviour> Behaviours()
		{
			return GameObject.all.ToList().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
		}

		// One frame: network messages, Start, Update, due Invokes, coroutines, LateUpdate, a pending
		// scene load, then Start for what became active.
		public static void Frame(float seconds)
		{
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			NetworkClient.Pump();
			StartAll();
			foreach (MonoBehaviour mb in Behaviours()) if (Live(mb) && mb.bStarted) Call(mb, "Update");
			foreach (Pending p in invokes.Where(p => p.at <= Time.time).ToList())
			{
				invokes.Remove(p);
				if (p.owner) Call(p.owner, p.method);
			}
			foreach (Routine r in routines.ToList()) r.Step();
			foreach (MonoBehaviour mb in Behaviours()) if (Live(mb) && mb.bStarted) Call(mb, "LateUpdate");
			Input.EndFrame();
			SceneManager.FinishLoad();
			StartAll();
		}

		// Start for each active component that has not had it, so that all is started before the
		// host's next command.
		static void StartAll()
		{
			foreach (MonoBehaviour mb in Behaviours())
			{
				Wake(mb);
				if (Live(mb) && !mb.bStarted) { mb.bStarted = true; Call(mb, "Start"); }
			}
		}

		// Ends a run as the game closing would: every object, timer and connection goes, and
		// PlayerPrefs are read again from their file at the next start.
		public static void Reset()
		{
			foreach (GameObject g in GameObject.all.ToList()) Object.Destroy(g);
			invokes.Clear();
			routines.Clear();
			Errors.Clear();
			NetworkClient.CloseAll();
			Time.time = 0f;
			Time.timeScale = 1f;
			PlayerPrefs.Reload();
		}
	}

	public static class Time
	{
		public static float time;
		public static float deltaTime;
		public static float timeScale = 1f;
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	// Kept in the file that GAME_PREFS names (PlayerPrefs.txt in the working folder by default).
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;

		static string FilePath { get { return Environment.GetEnvironmentVariable("GAME_PREFS") ?? "PlayerPrefs.txt"; } }

		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, string>();
					if (File.Exists(FilePath))
						foreach (string line in File.ReadAllLines(FilePath))
							values[line.Substring(0, line.IndexOf('='))] = line.Substring(line.IndexOf('=') + 1);
				}
				return values;
			}
		}

		public static int GetInt(string key, int defaultValue = 0) { return Values.TryGetValue(key, out string v) ? int.Parse(v) : defaultValue; }
		public static void SetInt(string key, int value) { SetString(key, value.ToString()); }
		public static string GetString(string key, string defaultValue = "") { return Values.TryGetValue(key, out string v) ? v : defaultValue; }
		public static void SetString(string key, string value) { Values[key] = value; Save(); }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void Save() { File.WriteAllLines(FilePath, Values.Select(p => p.Key + "=" + p.Value)); }
		internal static void Reload() { values = null; }
	}

	public enum SystemLanguage { English, Japanese, Turkish, Unknown }

	public static class Application
	{
		// From the system's language (LANG), by its English name.
		public static SystemLanguage systemLanguage
		{
			get
			{
				string code = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
				string lang = new CultureInfo(code == "iv" ? "en" : code).EnglishName;
				return Enum.TryParse(lang, out SystemLanguage l) ? l : SystemLanguage.Unknown;
			}
		}

		public static string version { get { return Environment.GetEnvironmentVariable("GAME_VERSION") ?? "1.0"; } }
		public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
		public static void LoadLevel(string name) { SceneManager.Load(name); }
		public static AsyncOperation LoadLevelAsync(string name) { return SceneManager.Load(name); }
	}

	public static class Random
	{
		static System.Random rnd = new System.Random();
		public static int Range(int min, int max) { return min < max ? rnd.Next(min, max) : min; }
		public static float Range(float min, float max) { return min + (float)(rnd.Next() / (double)(int.MaxValue - 1)) * (max - min); }
	}

	public static class Screen
	{
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}

	// Mouse button 0 and its position, fed by the host: Press and Release each last one frame.
	public static class Input
	{
		static bool bDown, bUp;
		public static Vector3 mousePosition;
		public static bool GetMouseButtonDown(int button) { return button == 0 && bDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && bUp; }
		public static void Press(Vector3 at) { mousePosition = at; bDown = true; }
		public static void Release(Vector3 at) { mousePosition = at; bUp = true; }
		internal static void EndFrame() { bDown = bUp = false; }
	}

	// The art is missing: each asset is a blank placeholder named by its path.
	public static class Resources
	{
		public static Object Load(string path) { return Load(path, typeof(Texture2D)); }
		public static Object Load(string path, Type systemTypeInstance)
		{
			Object o = (Object)Activator.CreateInstance(systemTypeInstance);
			o.name = path;
			return o;
		}
	}

	public class Texture : Object { public int width = 100, height = 100; }
	public class Texture2D : Texture { }
	public class Material : Object { public Texture mainTexture; }
	public class Renderer : Component { public Material[] materials = { new Material() }; }
	public class Font : Object { }
	public class AudioClip : Object { }

	public class Sprite : Object
	{
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) { return new Sprite { name = texture.name }; }
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1f;
		public bool isPlaying;
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip) { }
	}

	public static class AudioListener { public static float volume = 1f; }

	public enum FontStyle { Normal, Bold }
	public enum VerticalWrapMode { Truncate, Overflow }
	public enum TextAnchor { MiddleRight, LowerCenter }

	// An orthographic camera at its transform's position.
	public class Camera : Behaviour
	{
		public Rect rect = new Rect(0, 0, 1, 1);
		public float orthographicSize = 5f;

		public static Camera main { get { return Object.FindObjectOfType<Camera>(); } }

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			float h = orthographicSize * 2f, w = h * Screen.width / Screen.height;
			return new Vector3(((p.x - c.x) / w + 0.5f) * Screen.width, ((p.y - c.y) / h + 0.5f) * Screen.height, p.z - c.z);
		}
	}

	public class Canvas : Behaviour { public Camera worldCamera; }

	public static class LayerMask
	{
		static readonly string[] layers = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
		public static int NameToLayer(string layerName) { return Array.IndexOf(layers, layerName); }
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
		public override string ToString() { return "(" + x + ", " + y + ")"; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		// A turn of the given degrees about the x axis, the ball's spin.
		public static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			double half = angle * Math.PI / 360.0;
			float s = (float)Math.Sin(half);
			return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(half));
		}
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public static bool operator ==(Rect a, Rect b) { return a.x == b.x && a.y == b.y && a.width == b.width && a.height == b.height; }
		public static bool operator !=(Rect a, Rect b) { return !(a == b); }
	}

	public struct Color32
	{
		public byte r, g, b, a;
		public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
	public class ExecuteInEditMode : Attribute { }
	public class RequireComponent : Attribute { public RequireComponent(Type type) { } }

	public class AsyncOperation
	{
		public bool isDone;
		public float progress;
	}

	// An HTTP GET that a coroutine yields on. Only this machine is reached: GAME_HOSTS maps a name
	// to a loopback port, and any other name than localhost fails as with no network.
	public class WWW
	{
		readonly Task<byte[]> task;

		public WWW(string url) { task = Get(url); }

		static async Task<byte[]> Get(string url)
		{
			try
			{
				Uri uri = new Uri(url);
				(string host, int port) = HostMap.Resolve(uri.Host, uri.Port);
				if (host == null) return null;
				using (HttpClient http = new HttpClient())
					return await http.GetByteArrayAsync("http://" + host + ":" + port + uri.PathAndQuery);
			}
			catch (Exception)
			{
				return null;
			}
		}

		public bool isDone { get { return task.IsCompleted; } }
		public int bytesDownloaded { get { return isDone && task.Result != null ? task.Result.Length : 0; } }
		public string text { get { return bytesDownloaded > 0 ? Encoding.UTF8.GetString(task.Result) : null; } }
	}

	// GAME_HOSTS: "name=port,name=port", each name reached at that port of 127.0.0.1.
	internal static class HostMap
	{
		internal static (string, int) Resolve(string host, int port)
		{
			foreach (string pair in (Environment.GetEnvironmentVariable("GAME_HOSTS") ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries))
			{
				string[] parts = pair.Split('=');
				if (parts[0].Trim() == host) return ("127.0.0.1", int.Parse(parts[1]));
			}
			return (host == "localhost" || host.StartsWith("127.") ? host : null, port);
		}
	}
}

namespace UnityEngine.SceneManagement
{
	// The scenes that the host registers by name, each built in code.
	public static class SceneManager
	{
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static string strPending;
		static AsyncOperation m_Operation;

		public static void Register(string name, Action builder) { scenes[name] = builder; }

		internal static AsyncOperation Load(string name)
		{
			strPending = name;
			return m_Operation = new AsyncOperation();
		}

		// At the end of the frame: every object not kept by DontDestroyOnLoad goes, and the scene
		// is built.
		internal static void FinishLoad()
		{
			if (strPending == null) return;
			string name = strPending;
			strPending = null;
			if (!scenes.TryGetValue(name, out Action builder))
			{
				Debug.Log("Scene not found: " + name);
				return;
			}
			foreach (GameObject g in GameObject.all.Where(g => !g.Root.bKeep).ToList()) if (g) g.DestroyTree();
			EngineLoop.Build(builder);
			m_Operation.progress = 1f;
			m_Operation.isDone = true;
		}
	}
}
