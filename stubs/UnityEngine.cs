// Stand-in for the Unity engine (UnityEngine): only the members that the project's scripts call, so
// that they run in a .NET process. Nothing is drawn; time is simulated by Host, which steps the frames.
// What a player would see or hear outside the scripts is printed through Host.Print, one line each.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Http;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }
		internal bool destroyed;

		static bool Dead(Object o) { return (object)o == null || o.destroyed; }
		// A destroyed object equals null, as in Unity.
		public static bool operator ==(Object a, Object b) { return (object)a == (object)b || (Dead(a) && Dead(b)); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !Dead(o); }
		public override bool Equals(object o) { return base.Equals(o); }
		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>
		/// Only a GameObject is cloned here; any other Object fails the cast. Unity's Instantiate
		/// also copies a component together with its object, or an asset.
		/// </summary>
		public static Object Instantiate(Object original) { return Host.Clone((GameObject)original); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject go = Host.Clone((GameObject)original);
			go.transform.position = position;
			go.transform.rotation = rotation;
			return go;
		}

		public static void Destroy(Object obj) { Host.Destroy(obj, true); }

		public static void DontDestroyOnLoad(Object target)
		{
			Transform t = target is Component ? ((Component)target).transform : ((GameObject)target).transform;
			while (t.parent != null) t = t.parent;
			t.gameObject.keep = true;
		}

		public static Object FindObjectOfType(Type type)
		{
			Object[] all = FindObjectsOfType(type);
			return all.Length > 0 ? all[0] : null;
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in Host.objects.ToArray())
				if (go.activeInHierarchy) found.AddRange(go.components.FindAll(type.IsInstanceOfType));
			return found.ToArray();
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool active = true, keep, asset;
		public Transform transform;

		public GameObject(string name = "New Game Object")
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			Host.objects.Add(this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			active = value;
			if (value) Host.Wake(this);
		}

		public T GetComponent<T>() where T : Component { return (T)components.Find(c => c is T); }

		public T AddComponent<T>() where T : Component
		{
			T c = (T)Activator.CreateInstance(typeof(T));
			c.gameObject = this;
			components.Add(c);
			Host.Wake(this);
			return c;
		}

		/// <summary>
		/// Calls the named method, private ones included, on every script of this object, with the
		/// value when the method takes one.
		/// </summary>
		public void SendMessage(string methodName, object value = null) { Host.Send(this, methodName, value, true); }

		/// <summary>
		/// Only whole names are matched, with no slash paths, which Unity's Find does accept.
		/// </summary>
		public static GameObject Find(string name) { return Host.objects.Find(go => go.name == name && go.activeInHierarchy); }
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

		internal Component Copy()
		{
			Component c = (Component)MemberwiseClone();
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null) b.awoken = b.started = false;
			return c;
		}
	}

	/// <summary>
	/// Rotation and scale are kept but not carried to children: position adds up the parents' local
	/// positions, and rotation is the local one.
	/// </summary>
	public class Transform : Component, IEnumerable
	{
		public Vector3 localPosition = Vector3.zero, localScale = Vector3.one;
		public Quaternion localRotation = Quaternion.identity;
		internal List<Transform> children = new List<Transform>();
		Transform mParent;

		public Transform parent
		{
			get { return mParent; }
			set
			{
				if (mParent != null) mParent.children.Remove(this);
				mParent = value;
				if (value != null) value.children.Add(this);
			}
		}

		public Vector3 position
		{
			get { return mParent == null ? localPosition : mParent.position + localPosition; }
			set { localPosition = mParent == null ? value : value - mParent.position; }
		}

		public Quaternion rotation { get { return localRotation; } set { localRotation = value; } }

		/// <summary>
		/// Looks only at direct children by name, with no slash paths, unlike Unity's
		/// Transform.Find.
		/// </summary>
		public Transform Find(string name) { return children.Find(c => c.name == name); }

		// A copy, so that a script may destroy children while it walks them.
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public void Invoke(string methodName, float time) { Host.later.Add(new Host.Later { owner = this, method = methodName, time = Host.time + time }); }

		public void StartCoroutine(IEnumerator routine)
		{
			Host.Later r = new Host.Later { owner = this, root = routine };
			r.stack.Push(routine);
			r.Resume();
		}

		public void StopCoroutine(IEnumerator routine) { Host.later.RemoveAll(r => r.owner == this && r.root == routine); }
	}

	public class WaitForSeconds
	{
		internal float until;
		public WaitForSeconds(float seconds) { until = Host.time + seconds; }
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public static readonly Vector3 zero = new Vector3(0, 0, 0), one = new Vector3(1, 1, 1);
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public static readonly Quaternion identity = new Quaternion { w = 1 };
	}

	public enum KeyCode { None, Escape = 27 }
	public enum RuntimePlatform { LinuxPlayer, Android }
	public enum TextAnchor { UpperCenter }

	public static class Input
	{
		internal static bool held, released;
		internal static KeyCode key;
		public static Vector3 mousePosition { get; internal set; }
		/// <summary>
		/// Always zero: touches are never reported, unlike Unity on a touch screen.
		/// </summary>
		public static int touchCount { get { return 0; } }
		/// <summary>
		/// Only the left button is simulated; any other button reads as not held.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && released; }
		public static bool GetKeyDown(KeyCode k) { return k == key; }
	}

	public static class Screen
	{
		public static int width { get; internal set; }
		public static int height { get; internal set; }
	}

	public static class Application
	{
		public static RuntimePlatform platform { get; internal set; }
		public static void LoadLevel(string name) { Host.pending = name; }
		public static void LoadLevel(int index) { Host.pending = Host.sceneNames[index]; }
		/// <summary>
		/// Nothing is opened; the link is only printed.
		/// </summary>
		public static void OpenURL(string url) { Host.Print("[url] " + url); }

		public static void Quit()
		{
			Host.Print("[quit]");
			Host.quit = true;
		}
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Only integers are kept, in memory for the life of the process and never written to disk,
		/// unlike Unity, which saves preferences between runs.
		/// </summary>
		internal static Dictionary<string, int> ints = new Dictionary<string, int>();
		public static int GetInt(string key) { int v; return ints.TryGetValue(key, out v) ? v : 0; }
		public static void SetInt(string key, int value) { ints[key] = value; }
	}

	public static class Resources
	{
		/// <summary>
		/// The type argument is ignored, so whatever asset sits under the path is returned, whereas
		/// Unity loads only an asset of that type.
		/// </summary>
		public static Object Load(string path, Type systemTypeInstance) { Object o; return Host.assets.TryGetValue(path, out o) ? o : null; }
	}

	public static class Random
	{
		internal static System.Random random = new System.Random();
		/// <summary>The maximum is excluded.</summary>
		public static int Range(int min, int max) { return max <= min ? min : random.Next(min, max); }
	}

	public static class Debug
	{
		public static void Log(object message) { Host.Print("[log] " + message); }
		public static void LogWarning(object message) { Host.Print("[warning] " + message); }
	}

	/// <summary>A real HTTP GET, done when it is made; an image answer also gives a texture, a new one each read, as in Unity.</summary>
	public class WWW
	{
		static readonly HttpClient http = new HttpClient();
		public string text = "";
		string image;
		public Texture2D texture { get { return image == null ? null : new Texture2D { name = image }; } }

		public WWW(string url)
		{
			try
			{
				using (HttpResponseMessage r = http.GetAsync(url).Result)
				{
					text = r.Content.ReadAsStringAsync().Result;
					if (r.Content.Headers.ContentType != null && r.Content.Headers.ContentType.MediaType.StartsWith("image/"))
						image = url;
				}
			}
			catch (Exception e)
			{
				Host.Print("[www] " + url + ": " + e.Message);
			}
		}
	}

	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class AudioClip : Object { }

	public class Material : Object
	{
		public Texture mainTexture;
	}

	public class MeshRenderer : Component
	{
		public Material material = new Material();
	}

	public class Collider : Component { }

	public class Animation : Behaviour
	{
		public void Play(string animation) { }
	}

	public class AudioSource : Behaviour
	{
		public void PlayOneShot(AudioClip clip) { Host.Print("[sound] " + (clip == null ? "none" : clip.name)); }
	}

	public class AndroidJavaClass
	{
		string className;
		public AndroidJavaClass(string className) { this.className = className; }
		/// <summary>
		/// The arguments are ignored and no Java is called; only the class and method names are
		/// printed.
		/// </summary>
		public void CallStatic(string methodName, params object[] args) { Host.Print("[android] " + className + "." + methodName); }
	}

	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}
}
