// Stand-in for the Unity engine, which can't be had here. It renders nothing and plays no sound: it
// keeps the state that the scripts set and read, and runs their messages (Awake, Start, Update,
// OnDestroy, Invoke) frame by frame as the engine would. Engine is the host's side of it, for the
// example and the tests alone: scenes by name, frames, keys, the live objects and a clean start.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Text;
using Holoville.HOTween;

namespace UnityEngine
{
	public static class Engine
	{
		public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		public static bool HasQuit;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<(MonoBehaviour target, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
		internal static string pendingLevel;
		internal static KeyCode? releasedKey;
		internal static float time;
		static List<Component> sceneComponents;

		public static IReadOnlyList<GameObject> Objects => objects;

		/// <summary>Runs frames of 1/60 s for that much game time, one frame at least, until a quit.</summary>
		public static void Run (float seconds)
		{
			for (int frames = Math.Max(1, (int)Math.Round(seconds * 60f)); frames > 0 && !HasQuit; frames--)
			{
				Frame();
			}
		}

		/// <summary>Runs one frame in which the key is released.</summary>
		public static void ReleaseKey (KeyCode key)
		{
			releasedKey = key;
			Run(0f);
		}

		public static void Reset ()
		{
			foreach (GameObject gameObject in objects.ToArray())
			{
				Destroy(gameObject);
			}
			HOTween.Kill();
			invokes.Clear();
			pendingLevel = null;
			releasedKey = null;
			HasQuit = false;
			time = 0f;
			Time.timeScale = 1f;
			Screen.width = 1024;
			Screen.height = 768;
			Screen.fullScreen = Screen.lockCursor = false;
			Application.targetFrameRate = -1;
			QualitySettings.vSyncCount = 1;
		}

		internal static void Added (Component component)
		{
			// While a scene is built, Awake waits until all of its objects and fields are set.
			if (sceneComponents != null) sceneComponents.Add(component);
			else Awake(component);
		}

		static void Awake (Component component)
		{
			if (component.gameObject.activeSelf) (component as MonoBehaviour)?.Send("Awake");
		}

		static bool Runs (MonoBehaviour behaviour)
		{
			// Only the object's own active flag counts here; in Unity a behaviour under an
			// inactive parent gets no Start or Update.
			return !behaviour.destroyed && behaviour.enabled && behaviour.gameObject.activeSelf;
		}

		static void Frame ()
		{
			Time.unscaledDeltaTime = 1f / 60f;
			Time.deltaTime = Time.unscaledDeltaTime * Time.timeScale;
			time += Time.deltaTime;

			List<MonoBehaviour> behaviours = objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
			foreach (MonoBehaviour behaviour in behaviours)
			{
				if (Runs(behaviour) && !behaviour.started)
				{
					behaviour.started = true;
					behaviour.Send("Start");
				}
			}
			foreach (MonoBehaviour behaviour in behaviours)
			{
				if (Runs(behaviour) && behaviour.started) behaviour.Send("Update");
			}
			foreach (var invoke in invokes.ToArray())
			{
				if (invoke.due > time + 0.001f) continue;
				invokes.Remove(invoke);
				if (!invoke.target.destroyed) invoke.target.Send(invoke.method);
			}
			HOTween.Step(Time.deltaTime, Time.unscaledDeltaTime);
			releasedKey = null;

			if (pendingLevel != null) LoadPendingLevel();
		}

		static void LoadPendingLevel ()
		{
			string level = pendingLevel;
			pendingLevel = null;
			foreach (GameObject gameObject in objects.ToArray())
			{
				if (!gameObject.transform.root.gameObject.kept) Destroy(gameObject);
			}
			Debug.Log("Loaded scene " + level);
			sceneComponents = new List<Component>();
			Scenes[level]();
			List<Component> built = sceneComponents;
			sceneComponents = null;
			built.ForEach(Awake);
		}

		static void Destroy (GameObject gameObject)
		{
			gameObject.destroyed = true;
			objects.Remove(gameObject);
			foreach (Component component in gameObject.components)
			{
				component.destroyed = true;
				(component as MonoBehaviour)?.Send("OnDestroy");
			}
		}
	}

	public class Object
	{
		public string name;
		/// <summary>
		/// A destroyed object in this stub stays non-null and is told apart only by this flag,
		/// unlike Unity, where == null is true for a destroyed object.
		/// </summary>
		internal bool destroyed;

		public override string ToString () { return name; }

		/// <summary>
		/// Only a Component can be passed here, since the argument is cast to Component; Unity also
		/// accepts a GameObject.
		/// </summary>
		public static void DontDestroyOnLoad (Object target)
		{
			// The object's root is kept, and with it all its children.
			((Component)target).transform.root.gameObject.kept = true;
		}

		public static Object FindObjectOfType (Type type)
		{
			// Only the object's own activeSelf is checked, not its parents', unlike Unity, which
			// skips any object that is inactive in the hierarchy.
			return Engine.objects.Where(o => o.activeSelf).SelectMany(o => o.components).FirstOrDefault(type.IsInstanceOfType);
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool kept;

		public GameObject () : this("New Game Object") {}

		public GameObject (string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Engine.objects.Add(this);
		}

		public Transform transform { get; }
		public bool activeSelf { get; private set; } = true;

		/// <summary>
		/// This stub only sets the flag: unlike Unity, activating or deactivating calls no Awake,
		/// OnEnable or OnDisable.
		/// </summary>
		public void SetActive (bool value) { activeSelf = value; }

		public T AddComponent<T> () where T : Component { return (T)AddComponent(typeof(T)); }

		Component AddComponent (Type type)
		{
			foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (!components.Any(required.type.IsInstanceOfType)) AddComponent(required.type);
			}
			var component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			Engine.Added(component);
			return component;
		}

		public T GetComponent<T> () { return components.OfType<T>().FirstOrDefault(); }

		public T[] GetComponents<T> () { return components.OfType<T>().ToArray(); }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public AudioSource audio => GetComponent<AudioSource>();
		public Collider collider => GetComponent<Collider>();

		public T GetComponent<T> () { return gameObject.GetComponent<T>(); }

		/// <summary>
		/// Unity's ToString gives the name with the type in brackets; this stub gives the bare
		/// name, and a component's own name field stays null, where Unity returns its object's
		/// name.
		/// </summary>
		public override string ToString () { return gameObject.name; }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void Invoke (string methodName, float time)
		{
			Engine.invokes.Add((this, methodName, Engine.time + time));
		}

		internal void Send (string message)
		{
			GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Transform parent;

		internal Transform root => parent == null ? this : parent.root;
	}

	public class AudioClip : Object {}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1f;
		public bool isPlaying { get; private set; }

		public void Play ()
		{
			isPlaying = true;
			Debug.Log(gameObject.name + " plays " + (clip?.name ?? "no clip"));
		}

		public void Stop ()
		{
			if (isPlaying) Debug.Log(gameObject.name + " stops " + clip?.name);
			isPlaying = false;
		}
	}

	public class Collider : Behaviour {}

	public class BoxCollider : Collider
	{
		public Vector3 size = new Vector3(1f, 1f, 1f);
		public Vector3 center;
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute {}

	[AttributeUsage(AttributeTargets.Class)]
	public class RequireComponent : Attribute
	{
		internal readonly Type type;

		public RequireComponent (Type requiredComponent) { type = requiredComponent; }
	}

	public record struct Vector2(float x, float y);

	public record struct Vector3(float x, float y, float z)
	{
		public static Vector3 Scale (Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
	}

	public record struct Color(float r, float g, float b, float a)
	{
		public static Color black => new Color(0f, 0f, 0f, 1f);
	}

	public record struct Rect(float x, float y, float width, float height);

	public record struct Resolution(int width, int height, int refreshRate);

	public enum KeyCode { Escape, Q, F9 }

	public static class Mathf
	{
		public static float Ceil (float f) { return (float)Math.Ceiling(f); }
	}

	public static class Debug
	{
		public static void Log (object message) { Console.WriteLine("[Log] " + message); }
		public static void LogWarning (object message) { Console.WriteLine("[Warning] " + message); }
		public static void LogError (object message) { Console.WriteLine("[Error] " + message); }
	}

	public static class Time
	{
		public static float timeScale = 1f;
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
	}

	public static class Input
	{
		public static bool GetKeyUp (KeyCode key) { return Engine.releasedKey == key; }
	}

	public static class QualitySettings
	{
		public static int vSyncCount = 1;
	}

	public static class Screen
	{
		/// <summary>The monitor's resolution: a setting of this stand-in.</summary>
		public static Resolution currentResolution = new Resolution(1920, 1080, 60);
		public static int width = 1024, height = 768;
		public static bool fullScreen, lockCursor;

		public static void SetResolution (int width, int height, bool fullscreen, int preferredRefreshRate)
		{
			// The size changes at once and the refresh rate is ignored in this stub, whereas Unity
			// applies a resolution switch when the current frame ends.
			Screen.width = width;
			Screen.height = height;
			fullScreen = fullscreen;
		}
	}

	public static class Resources
	{
		/// <summary>An audio file at Resources/path beside the program loads as a clip named after it.</summary>
		public static Object Load (string path)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			bool found = new[] { ".wav", ".ogg", ".mp3" }.Any(extension => File.Exists(file + extension));
			return found ? new AudioClip { name = Path.GetFileName(path) } : null;
		}
	}

	public static class Application
	{
		public static int targetFrameRate = -1;
		public static string dataPath => Path.Combine(AppContext.BaseDirectory, "Data");

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void LoadLevel (string name)
		{
			if (Engine.Scenes.ContainsKey(name)) Engine.pendingLevel = name;
			else Debug.LogError("Scene '" + name + "' couldn't be loaded");
		}

		public static void Quit ()
		{
			Debug.Log("Application quit");
			Engine.HasQuit = true;
		}

		/// <summary>Writes a blank (black, greyscale) PNG of the screen's size times superSize.</summary>
		public static void CaptureScreenshot (string filename, int superSize)
		{
			int width = Screen.width * superSize, height = Screen.height * superSize;
			var pixels = new MemoryStream();
			using (var zlib = new ZLibStream(pixels, CompressionLevel.Fastest, true))
			{
				// Each row is a filter byte and one byte a pixel, all 0.
				zlib.Write(new byte[(width + 1) * height]);
			}
			var header = new byte[13];
			BinaryPrimitives.WriteInt32BigEndian(header, width);
			BinaryPrimitives.WriteInt32BigEndian(header.AsSpan(4), height);
			header[8] = 8;
			using FileStream file = File.Create(filename);
			file.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			WriteChunk(file, "IHDR", header);
			WriteChunk(file, "IDAT", pixels.ToArray());
			WriteChunk(file, "IEND", new byte[0]);
			Debug.Log("Screenshot " + filename);
		}

		static void WriteChunk (Stream stream, string type, byte[] data)
		{
			var chunk = new byte[data.Length + 12];
			BinaryPrimitives.WriteInt32BigEndian(chunk, data.Length);
			Encoding.ASCII.GetBytes(type, 0, 4, chunk, 4);
			data.CopyTo(chunk, 8);
			uint crc = 0xFFFFFFFF;
			for (int i = 4; i < chunk.Length - 4; i++)
			{
				crc ^= chunk[i];
				for (int bit = 0; bit < 8; bit++) crc = (crc >> 1) ^ (0xEDB88320 & (0 - (crc & 1)));
			}
			BinaryPrimitives.WriteUInt32BigEndian(chunk.AsSpan(chunk.Length - 4), ~crc);
			stream.Write(chunk);
		}
	}
}
