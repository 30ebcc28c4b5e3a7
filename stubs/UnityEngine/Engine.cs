// Stand-in for the Unity engine: the player loop, the scene table and the static services
// (Time, Input, Screen, PlayerPrefs, Application, Debug).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	// The host's side of the engine: it fills Scenes, loads the first one and runs frames.
	public static class Engine
	{
		public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		public static readonly List<GameObject> Objects = new List<GameObject>();
		internal static readonly List<Object> ToDestroy = new List<Object>();
		internal static string SceneToLoad;
		private static float fixedTime;

		public static void LoadScene(string name)
		{
			foreach (GameObject obj in Objects.ToList())
			{
				obj.MarkDestroyed();
			}
			Physics.Contacts.Clear();
			Application.loadedLevelName = name;
			Scenes[name]();
			Console.WriteLine("Loaded scene " + name);
			StartScripts();
		}

		// Awake when an object is first active, Start once before its first Update.
		private static void StartScripts()
		{
			Each("Awake", false, b => b.Awoken = true, b => !b.Awoken);
			Each("Start", true, b => b.Started = true, b => !b.Started);
		}

		public static void Frame(float seconds)
		{
			Time.frameCount++;
			Time.deltaTime = seconds * Time.timeScale;
			StartScripts();
			for (fixedTime += Time.deltaTime; fixedTime >= Time.fixedDeltaTime && Time.timeScale > 0; fixedTime -= Time.fixedDeltaTime)
			{
				float frameDelta = Time.deltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				Each("FixedUpdate", true, null, null);
				Physics.Step();
				Time.deltaTime = frameDelta;
			}
			Time.time += Time.deltaTime;
			Each("Update", true, null, null);
			foreach (MonoBehaviour behaviour in Active<MonoBehaviour>())
			{
				behaviour.RunRoutines();
			}
			Input.Down.Clear();
			foreach (Object obj in ToDestroy.ToList())
			{
				if (obj is GameObject)
				{
					((GameObject)obj).transform.parent = null;
					((GameObject)obj).MarkDestroyed();
				}
				else
				{
					obj.destroyed = true;
					((Component)obj).gameObject.components.Remove((Component)obj);
				}
			}
			ToDestroy.Clear();
			if (SceneToLoad != null)
			{
				string name = SceneToLoad;
				SceneToLoad = null;
				LoadScene(name);
			}
		}

		// The components of that type on the scene's active objects.
		public static List<T> Active<T>()
		{
			return Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToList();
		}

		private static void Each(string message, bool enabledOnly, Action<MonoBehaviour> mark, Func<MonoBehaviour, bool> filter)
		{
			foreach (MonoBehaviour behaviour in Active<MonoBehaviour>())
			{
				if ((filter == null || filter(behaviour)) && (!enabledOnly || behaviour.enabled) && behaviour.gameObject.activeInHierarchy && !behaviour.IsDestroyed)
				{
					if (mark != null)
					{
						mark(behaviour);
					}
					Send(behaviour, message);
				}
			}
		}

		// Calls a message on a script if it has one; an exception is printed and play goes on.
		public static void Send(MonoBehaviour behaviour, string message, params object[] args)
		{
			MethodInfo method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null)
			{
				return;
			}
			try
			{
				method.Invoke(behaviour, args);
			}
			catch (TargetInvocationException e)
			{
				Report(e.InnerException);
			}
		}

		internal static void Report(Exception e)
		{
			Console.WriteLine(e.GetType().Name + ": " + e.Message + Environment.NewLine + e.StackTrace.Split('\n')[0]);
		}
	}

	public static class Time
	{
		public static float deltaTime;
		public static float fixedDeltaTime = 0.02f;
		public static float timeScale = 1;
		public static float time;
		public static int frameCount;
	}

	public enum KeyCode
	{
		A,
		Escape
	}

	public static class Input
	{
		internal static readonly HashSet<KeyCode> Down = new HashSet<KeyCode>();
		private static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();

		// Host side: a pressed key is down for one frame and held until it is let go.
		public static void Press(KeyCode key)
		{
			Down.Add(key);
			held.Add(key);
		}

		public static void Release(KeyCode key)
		{
			held.Remove(key);
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return Down.Contains(key);
		}

		public static bool GetKey(KeyCode key)
		{
			return held.Contains(key);
		}
	}

	public static class Screen
	{
		public static bool fullScreen;
		public static bool lockCursor;
		public static bool showCursor = true;
	}

	// Values are kept in a file, one key=value a line; the host sets its path.
	public static class PlayerPrefs
	{
		private static readonly Dictionary<string, int> values = new Dictionary<string, int>();
		private static string path;

		public static void Open(string file)
		{
			path = file;
			values.Clear();
			if (File.Exists(file))
			{
				foreach (string[] pair in File.ReadAllLines(file).Select(line => line.Split('=')))
				{
					values[pair[0]] = int.Parse(pair[1]);
				}
			}
		}

		public static int GetInt(string key)
		{
			int value;
			return values.TryGetValue(key, out value) ? value : 0;
		}

		public static void SetInt(string key, int value)
		{
			values[key] = value;
			File.WriteAllLines(path, values.Select(pair => pair.Key + "=" + pair.Value));
		}
	}

	public static class Application
	{
		public static string loadedLevelName;

		// The scene is replaced at the end of the frame; a name not in the table changes nothing.
		public static void LoadLevel(string name)
		{
			if (Engine.Scenes.ContainsKey(name))
			{
				Engine.SceneToLoad = name;
			}
			else
			{
				Console.WriteLine("Error: scene '" + name + "' couldn't be loaded because it is not in the scene table.");
			}
		}

		public static AsyncOperation LoadLevelAsync(string name)
		{
			LoadLevel(name);
			return new AsyncOperation();
		}

		public static void ExternalEval(string script)
		{
			Console.WriteLine("ExternalEval: " + script);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void DrawLine(Vector3 start, Vector3 end)
		{
		}

		public static void DrawLine(Vector3 start, Vector3 end, Color color)
		{
		}
	}

	public static class Gizmos
	{
		public static Color color;
	}
}
