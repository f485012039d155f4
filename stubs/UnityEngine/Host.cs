// Stand-in for the Unity player's frame loop (Host), with Time, Input, Application, Screen, coroutines and Debug.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	// The one addition to Unity's API: a test or the example plays the player and runs the frames.
	public static class Host
	{
		internal class Call
		{
			public MonoBehaviour owner;
			public string method;
			public float due;
		}

		internal static List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
		internal static List<Object> pendingDestroy = new List<Object>();
		internal static List<Call> invokes = new List<Call>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static int frameCount;

		public static List<string> additiveLevels = new List<string>();
		public static string openedURL;
		public static bool quitRequested;

		public static void Frame(float deltaTime = 0.02f)
		{
			frameCount++;
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			foreach (MonoBehaviour behaviour in pendingStart.ToArray())
			{
				if (!behaviour || behaviour.started) pendingStart.Remove(behaviour);
				else if (behaviour.enabled && behaviour.gameObject.activeInHierarchy)
				{
					pendingStart.Remove(behaviour);
					behaviour.started = true;
					MonoBehaviour.Send(behaviour, "Start");
				}
			}
			foreach (MonoBehaviour behaviour in All<MonoBehaviour>())
			{
				if (behaviour && behaviour.started && behaviour.enabled && behaviour.gameObject.activeInHierarchy) MonoBehaviour.Send(behaviour, "Update");
			}
			foreach (Call call in invokes.Where(c => c.due <= Time.time + 0.0001f).ToArray())
			{
				invokes.Remove(call);
				if (call.owner) MonoBehaviour.Send(call.owner, call.method);
			}
			foreach (Coroutine coroutine in coroutines.ToArray())
			{
				if (!coroutine.owner || !coroutine.owner.gameObject.activeInHierarchy) coroutines.Remove(coroutine);
				else if (coroutine.frame < frameCount && coroutine.due <= Time.time + 0.0001f && !coroutine.Step()) coroutines.Remove(coroutine);
			}
			foreach (Renderer renderer in All<Renderer>())
			{
				bool visible = renderer.isVisible;
				if (visible == renderer.wasVisible) continue;
				renderer.wasVisible = visible;
				renderer.gameObject.SendMessage(visible ? "OnBecameVisible" : "OnBecameInvisible");
			}
			DestroyPending();
			Input.keysDown.Clear();
			Input.mouseUp.Clear();
		}

		public static void Run(float seconds, float deltaTime = 0.02f)
		{
			float end = Time.time + seconds;
			while (Time.time < end - 0.0001f) Frame(deltaTime);
		}

		// Ends everything a test or the example left, objects kept across loads included.
		public static void Reset()
		{
			foreach (GameObject obj in GameObject.all.Where(o => o.transform.parent == null).ToArray()) Object.DestroyImmediate(obj);
			pendingStart.Clear();
			pendingDestroy.Clear();
			invokes.Clear();
			coroutines.Clear();
			additiveLevels.Clear();
			Input.keysDown.Clear();
			Input.mouseUp.Clear();
			Time.time = Time.deltaTime = 0;
			Application.loadedLevelName = "";
			Screen.width = 960;
			Screen.height = 640;
			openedURL = null;
			quitRequested = false;
		}

		public static void PressKey(KeyCode key)
		{
			Input.keysDown.Add(key);
		}

		public static void ReleaseMouse(int button = 0)
		{
			Input.mouseUp.Add(button);
		}

		public static void MoveMouse(Vector3 position)
		{
			Input.mousePosition = position;
		}

		public static void Pause(bool paused)
		{
			Broadcast("OnApplicationPause", paused);
		}

		internal static void Broadcast(string message, object value = null)
		{
			foreach (MonoBehaviour behaviour in All<MonoBehaviour>())
			{
				if (behaviour && behaviour.awake) MonoBehaviour.Send(behaviour, message, value);
			}
		}

		private static void DestroyPending()
		{
			foreach (Object obj in pendingDestroy.ToArray()) Object.DestroyImmediate(obj);
			pendingDestroy.Clear();
		}

		// Every live component of a kind, in the order the objects were made.
		internal static T[] All<T>()
		{
			return GameObject.all.SelectMany(obj => obj.components.OfType<T>()).ToArray();
		}
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal int frame;
		internal float due;

		// Runs to the next yield; false once the routine has ended.
		internal bool Step()
		{
			if (!routine.MoveNext()) return false;
			frame = Host.frameCount;
			due = routine.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
			return true;
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	public static class Input
	{
		internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		internal static HashSet<int> mouseUp = new HashSet<int>();

		public static Vector3 mousePosition { get; internal set; }

		public static bool GetKeyDown(KeyCode key)
		{
			return keysDown.Contains(key);
		}

		public static bool GetMouseButtonUp(int button)
		{
			return mouseUp.Contains(button);
		}
	}

	public static class Application
	{
		private static string dataPath = Path.Combine(Path.GetTempPath(), "unity-data");

		public static string loadedLevelName { get; internal set; } = "";

		// A test points this at a folder of its own.
		public static string persistentDataPath
		{
			get { return Directory.CreateDirectory(dataPath).FullName; }
			set { dataPath = value; }
		}

		public static void LoadLevel(string name)
		{
			foreach (GameObject obj in GameObject.all.Where(o => o.transform.parent == null && !o.keepOnLoad)) Object.Destroy(obj);
			loadedLevelName = name;
		}

		// The level's objects are built by the caller; the request is recorded.
		public static void LoadLevelAdditive(string name)
		{
			Host.additiveLevels.Add(name);
		}

		public static void OpenURL(string url)
		{
			Host.openedURL = url;
		}

		public static void Quit()
		{
			Host.quitRequested = true;
			Host.Broadcast("OnApplicationQuit");
		}
	}

	public static class Screen
	{
		public static bool fullScreen;
		public static int width = 960;
		public static int height = 640;
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			System.Console.WriteLine(message);
		}
	}
}
