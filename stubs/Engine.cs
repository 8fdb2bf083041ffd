// A plain stand-in of the Unity engine, not the engine: objects, components, their life cycle,
// coroutines, scenes, resources and PlayerPrefs, as far as the scripts, the example and the tests call them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;
		internal float destroyAt = float.MaxValue;

		// As in Unity, a destroyed object equals null
		public static bool operator == (Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals (a, b);
		}

		public static bool operator != (Object a, Object b) { return !(a == b); }
		public override bool Equals (object other) { return this == other as Object; }
		public override int GetHashCode () { return base.GetHashCode (); }

		public static GameObject Instantiate (GameObject original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = clone (original, null);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		// Copies the whole hierarchy with its components
		static GameObject clone (GameObject original, Transform parent)
		{
			GameObject copy = new GameObject (original.name) { tag = original.tag, activeSelf = original.activeSelf };
			copy.transform.parent = parent;
			copy.transform.localPosition = original.transform.localPosition;
			foreach (Component part in original.components.Skip (1))
				copy.add ((Component)part.MemberwiseClone ());
			foreach (Transform child in original.transform)
				clone (child.gameObject, copy.transform);
			return copy;
		}

		// Destroyed at the end of the frame, or after a delay; the earliest time asked for stands
		public static void Destroy (Object obj, float t = 0)
		{
			// At the end of a frame only GameObjects are checked for destroyAt, so destroying a
			// component has no effect here. Unity removes that component.
			obj.destroyAt = Math.Min (obj.destroyAt, Time.time + t);
		}
	}

	public class ScriptableObject : Object {}
	public class Sprite : Object {}
	public class Texture : Object {}
	public class AudioClip : Object {}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public bool activeSelf = true;
		internal readonly List<Component> components = new List<Component> ();

		public GameObject (string name)
		{
			this.name = name;
			add (new Transform ());
			SceneManager.objects.Add (this);
		}

		public Transform transform { get { return (Transform)components [0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		/// <summary>
		/// Only sets the flag. Unlike in Unity, no OnEnable or OnDisable runs.
		/// </summary>
		public void SetActive (bool value) { activeSelf = value; }
		public T GetComponent<T> () { return components.OfType<T> ().FirstOrDefault (); }
		public T[] GetComponents<T> () { return components.OfType<T> ().ToArray (); }
		public T AddComponent<T> () where T : Component, new () { return (T)add (new T ()); }

		internal Component add (Component part)
		{
			part.gameObject = this;
			components.Add (part);
			// OnEnable runs as soon as the component is added, with no Awake before it as Unity
			// would call.
			part.call ("OnEnable", null);
			return part;
		}

		// Calls that method, private too, on each component that has it
		public void SendMessage (string methodName, object value)
		{
			foreach (Component part in components.ToArray ())
				part.call (methodName, value);
		}

		public static GameObject Find (string name)
		{
			return SceneManager.objects.FirstOrDefault (o => o.activeInHierarchy && o.name == name);
		}

		public static GameObject FindGameObjectWithTag (string tag) { return FindGameObjectsWithTag (tag).FirstOrDefault (); }

		public static GameObject[] FindGameObjectsWithTag (string tag)
		{
			return SceneManager.objects.Where (o => o.activeInHierarchy && o.tag == tag).ToArray ();
		}

		// This object and all below it
		internal IEnumerable<GameObject> tree ()
		{
			return new [] { this }.Concat (transform.children.SelectMany (child => child.gameObject.tree ()));
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public T GetComponent<T> () { return gameObject.GetComponent<T> (); }

		internal void call (string method, object value)
		{
			MethodInfo found = GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (found != null)
				found.Invoke (this, found.GetParameters ().Length == 0 ? null : new [] { value });
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		// Runs at once up to the first yield, as Unity does
		public void StartCoroutine (IEnumerator routine)
		{
			runningCoroutine running = new runningCoroutine { owner = this, routine = routine };
			if (running.step ())
				SceneManager.coroutines.Add (running);
		}
	}

	class runningCoroutine
	{
		public MonoBehaviour owner;
		public IEnumerator routine;
		public float resumeAt;

		public bool step ()
		{
			if (!routine.MoveNext ())
				return false;
			resumeAt = Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0);
			return true;
		}
	}

	public class WaitForSeconds
	{
		public float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public class Transform : Component, IEnumerable
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;
		public Quaternion rotation;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				parentTransform?.children.Remove (this);
				parentTransform = value;
				value?.children.Add (this);
			}
		}

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + localPosition; }
			// Adds only the parent's position, ignoring the parent's rotation and scale, which
			// Unity applies.
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public Vector3 localEulerAngles { get { return rotation.eulerAngles; } }

		public Vector3 right
		{
			get
			{
				double angle = rotation.eulerAngles.z * Math.PI / 180;
				return new Vector3 ((float)Math.Cos (angle), (float)Math.Sin (angle), 0);
			}
		}

		public Transform GetChild (int index) { return children [index]; }
		public Transform FindChild (string name) { return children.Find (child => child.gameObject.name == name); }
		public IEnumerator GetEnumerator () { return children.ToList ().GetEnumerator (); }
	}

	public static class Time
	{
		public static float deltaTime;
		public static float time;
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> ints = new Dictionary<string, int> ();
		/// <summary>
		/// Values live in memory for this run only, and Save does nothing. Unity keeps them between
		/// runs.
		/// </summary>
		public static int GetInt (string key) { return ints.GetValueOrDefault (key); }
		public static void SetInt (string key, int value) { ints [key] = value; }
		public static void Save () {}
		public static void DeleteAll () { ints.Clear (); }
	}

	public static class Resources
	{
		public static readonly Dictionary<string, Object> assets = new Dictionary<string, Object> ();
		static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true, Converters = { new assetName () } };

		// For the host: keeps an asset, a prefab too, under its name and out of the scene
		public static void add (Object asset)
		{
			assets [asset.name] = asset;
			if (asset is GameObject prefab)
				SceneManager.objects.RemoveAll (prefab.tree ().Contains);
		}

		// A registered asset, else Resources/<path>.json beside the program
		public static T Load<T> (string path) where T : Object
		{
			if (!assets.ContainsKey (path))
			{
				T asset = JsonSerializer.Deserialize<T> (File.ReadAllText (Path.Combine (AppContext.BaseDirectory, "Resources", path + ".json")), options);
				asset.name = path;
				assets [path] = asset;
			}
			return assets [path] as T;
		}

		// An asset field names a registered asset, else gets a blank one of its type
		class assetName : JsonConverter<Object>
		{
			public override bool CanConvert (Type type) { return type.IsSubclassOf (typeof (Object)) && !type.IsSubclassOf (typeof (ScriptableObject)); }

			public override Object Read (ref Utf8JsonReader reader, Type type, JsonSerializerOptions options)
			{
				string name = reader.GetString ();
				if (assets.TryGetValue (name, out Object asset))
					return asset;
				Object blank = (Object)Activator.CreateInstance (type);
				blank.name = name;
				return blank;
			}

			public override void Write (Utf8JsonWriter writer, Object value, JsonSerializerOptions options) { throw new NotSupportedException (); }
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static readonly List<GameObject> objects = new List<GameObject> ();
		// For the host: builds each scene by its name
		public static readonly Dictionary<string, Action> builders = new Dictionary<string, Action> ();
		internal static readonly List<runningCoroutine> coroutines = new List<runningCoroutine> ();
		static string pending;

		// Happens after the frame that asks for it
		public static void LoadScene (string sceneName) { pending = sceneName; }

		// For the host: runs one frame
		public static void runFrame (float deltaTime)
		{
			load ();
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			runningCoroutine[] waiting = coroutines.ToArray ();
			Component[] parts = objects.Where (o => o.activeInHierarchy).SelectMany (o => o.components).ToArray ();
			// Physics first, then the scripts, then the coroutines, as in Unity
			foreach (Rigidbody2D body in parts.OfType<Rigidbody2D> ())
				body.step (deltaTime);
			foreach (MonoBehaviour script in parts.OfType<MonoBehaviour> ().Where (script => !script.started))
			{
				script.started = true;
				script.call ("Start", null);
			}
			foreach (MonoBehaviour script in parts.OfType<MonoBehaviour> ())
				if (!script.destroyed)
					script.call ("Update", null);
			foreach (runningCoroutine waited in waiting)
				if (waited.owner.destroyed || Time.time >= waited.resumeAt && !waited.step ())
					coroutines.Remove (waited);
			foreach (GameObject gone in objects.Where (o => o.destroyAt <= Time.time).ToArray ())
				destroy (gone);
			load ();
		}

		static void load ()
		{
			if (pending == null)
				return;
			foreach (GameObject gone in objects.ToArray ())
				destroy (gone);
			coroutines.Clear ();
			string sceneName = pending;
			pending = null;
			builders [sceneName] ();
		}

		static void destroy (GameObject gone)
		{
			foreach (GameObject o in gone.tree ().ToArray ())
			{
				objects.Remove (o);
				o.destroyed = true;
				o.components.ForEach (part => part.destroyed = true);
			}
		}
	}
}
