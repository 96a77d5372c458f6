// Stand-in for Unity's player loop and its services: EngineLoop (the driver the start and the tests call), coroutines
// (Coroutine, YieldInstruction, WaitForSeconds, WaitForEndOfFrame, "yield return www"), Time on a real clock, Debug to
// stdout, Application, PlayerPrefs in a file under persistentDataPath, Input, Screen and SceneManager.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text.Json;
using System.Threading;

namespace UnityEngine
{
	// Drives the engine. One Frame(): the plugin messages sent before it, Start for new behaviours, Update, coroutines,
	// end-of-frame coroutines, the objects destroyed during the frame, then a scene load asked for by
	// SceneManager.LoadScene.
	public static class EngineLoop
	{
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static int tick;
		internal static string pendingScene;

		// Builds the scene named by SceneManager.LoadScene, after the old scene's objects are destroyed.
		public static Action<string> SceneLoader;

		// Exceptions thrown by game code in messages and coroutines (logged and passed over, as in Unity).
		public static readonly List<Exception> exceptions = new List<Exception>();

		// What a device plugin sent (UnitySendMessage), delivered at the start of the next frame.
		static readonly List<Action> pluginMessages = new List<Action>();

		public static bool quitRequested { get; internal set; }
		public static bool hasQuit { get; private set; }

		public static void Frame()
		{
			Time.BeginFrame();
			tick++;
			Action[] messages = pluginMessages.ToArray();
			pluginMessages.Clear();
			foreach (Action message in messages) message();
			foreach (MonoBehaviour b in Scene.behaviours.ToArray())
				if (!b.m_Destroyed && !b.m_Started && b.isActiveAndEnabled)
				{
					b.m_Started = true;
					Scene.Send(b, Scene.Msg.Start);
				}
			foreach (MonoBehaviour b in Scene.behaviours.ToArray())
				if (!b.m_Destroyed && b.m_Started && b.isActiveAndEnabled && Scene.Has(b, Scene.Msg.Update))
					Scene.Send(b, Scene.Msg.Update);
			RunCoroutines(false);
			RunCoroutines(true);
			Scene.ProcessDestroyQueue();
			Scene.behaviours.RemoveAll(b => b.m_Destroyed);
			Input.EndFrame();
			if (pendingScene != null)
			{
				string scene = pendingScene;
				pendingScene = null;
				Scene.DestroyScene();
				BeginScene();
				try { if (SceneLoader != null) SceneLoader(scene); }
				finally { EndScene(); }
			}
			if (quitRequested && !hasQuit)
				Quit();
		}

		// Runs frames until done() holds or the seconds of real time have passed; true when done() held.
		public static bool RunUntil(Func<bool> done, float seconds)
		{
			Stopwatch sw = Stopwatch.StartNew();
			while (!done())
			{
				if (sw.Elapsed.TotalSeconds > seconds) return false;
				Frame();
				Thread.Sleep(1);
			}
			return true;
		}

		// Moves game time (Time.time, which WaitForSeconds counts) on by the seconds; realtimeSinceStartup stays real.
		public static void Skip(float seconds) { Time.Skip(seconds); }

		public static void Focus(bool focus)
		{
			foreach (MonoBehaviour b in Scene.behaviours.ToArray())
				if (!b.m_Destroyed && b.m_GameObject.activeInHierarchy)
					Scene.Send(b, Scene.Msg.OnApplicationFocus, focus);
		}

		// OnApplicationQuit to every behaviour, then every object is destroyed (OnDisable, OnDestroy).
		public static void Quit()
		{
			hasQuit = true;
			foreach (MonoBehaviour b in Scene.behaviours.ToArray())
				if (!b.m_Destroyed)
					Scene.Send(b, Scene.Msg.OnApplicationQuit);
			foreach (GameObject go in Scene.objects.ToArray())
				if ((object)go.transform.m_Parent == null)
					Object.Destroy(go);
			Scene.ProcessDestroyQueue();
		}

		// Objects built between BeginScene and EndScene get Awake and OnEnable at EndScene, once all of them exist, as
		// in a scene load. SceneLoader runs inside such a pair.
		public static void BeginScene() { if (Scene.deferred == null) Scene.deferred = new List<MonoBehaviour>(); }

		public static void EndScene()
		{
			List<MonoBehaviour> list = Scene.deferred;
			Scene.deferred = null;
			if (list == null) return;
			foreach (MonoBehaviour b in new HashSet<MonoBehaviour>(list))
				if (b.m_GameObject.activeInHierarchy)
					Scene.Activate(b);
		}

		internal static void NextFrame(Action message) { pluginMessages.Add(message); }

		// A GameObject that stands for a prefab that is not written (PLAN.md's placeholder rule).
		public static void MarkPlaceholder(GameObject go) { go.m_Placeholder = true; }

		// Set by the start: the asset that a placeholder's reference of this type, named after its field, stands for
		// (null: a blank one).
		public static Func<Type, string, Object> PlaceholderAsset;

		// Forgets the scene, coroutines, PlayerPrefs cache, loaded assets, input, clock and settings (between tests).
		public static void Reset()
		{
			foreach (GameObject go in Scene.objects)
			{
				go.m_Destroyed = true;
				foreach (Component c in go.m_Components) c.m_Destroyed = true;
			}
			Scene.objects.Clear();
			Scene.behaviours.Clear();
			Scene.destroyQueue.Clear();
			Scene.deferred = null;
			Scene.loadingAsset = 0;
			coroutines.Clear();
			pluginMessages.Clear();
			exceptions.Clear();
			pendingScene = null;
			SceneLoader = null;
			PlaceholderAsset = null;
			quitRequested = hasQuit = false;
			PlayerPrefs.Reset();
			Resources.Reset();
			Input.Reset();
			Time.Reset();
			Application.Reset();
			Screen.Reset();
		}

		internal static void LogException(Exception e)
		{
			exceptions.Add(e);
			Debug.LogError(e.ToString());
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine { m_Owner = owner, m_Routine = routine };
			Step(c);
			if (!c.m_Done) coroutines.Add(c);
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour owner, IEnumerator routine)
		{
			foreach (Coroutine c in coroutines)
				if ((object)c.m_Owner == owner && (routine == null || c.m_Routine == routine))
					c.m_Done = true;
		}

		static void Step(Coroutine c)
		{
			bool more;
			try { more = c.m_Routine.MoveNext(); }
			catch (Exception e) { LogException(e); more = false; }
			if (!more || c.m_Done) { c.m_Done = true; return; }
			c.m_Wait = c.m_Routine.Current;
			c.m_Frame = Time.frameCount;
			c.m_Tick = tick;
			WaitForSeconds w = c.m_Wait as WaitForSeconds;
			if (w != null) c.m_Until = Time.time + w.m_Seconds;
		}

		static void RunCoroutines(bool endOfFrame)
		{
			tick++;
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.m_Done) continue;
				if (c.m_Owner.m_Destroyed || !c.m_Owner.m_GameObject.activeInHierarchy) { c.m_Done = true; continue; }
				object w = c.m_Wait;
				bool ready;
				if (w is WaitForEndOfFrame) ready = endOfFrame && c.m_Tick < tick;
				else if (endOfFrame || c.m_Frame >= Time.frameCount) ready = false;
				else if (w is WaitForSeconds) ready = Time.time >= c.m_Until;
				else if (w is WWW www) ready = www.isDone;
				else ready = true;
				if (ready) Step(c);
			}
			coroutines.RemoveAll(c => c.m_Done);
		}
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_Owner;
		internal IEnumerator m_Routine;
		internal bool m_Done;
		internal object m_Wait;
		internal int m_Frame, m_Tick;
		internal float m_Until;
	}

	// Scaled time, as in Unity.
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public static class Time
	{
		static Stopwatch clock = Stopwatch.StartNew();
		static double lastFrame;

		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static int frameCount { get; private set; }
		public static float realtimeSinceStartup { get { return (float)clock.Elapsed.TotalSeconds; } }

		// deltaTime is the real time since the last frame, at most 1/3 s (Unity's maximumDeltaTime).
		internal static void BeginFrame()
		{
			double now = clock.Elapsed.TotalSeconds;
			deltaTime = frameCount == 0 ? 0.02f : (float)Math.Min(now - lastFrame, 1.0 / 3.0);
			lastFrame = now;
			time += deltaTime;
			frameCount++;
		}

		internal static void Skip(float seconds) { time += seconds; }

		internal static void Reset()
		{
			clock = Stopwatch.StartNew();
			lastFrame = 0;
			time = deltaTime = 0f;
			frameCount = 0;
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message == null ? "Null" : message.ToString()); }
		public static void LogWarning(object message) { Log("Warning: " + message); }
		public static void LogError(object message) { Log("Error: " + message); }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	// The paths and version are set by the start.
	public static class Application
	{
		public static string persistentDataPath { get; set; }
		public static string streamingAssetsPath { get; set; }
		public static string dataPath { get; set; }
		public static string version { get; set; }
		public static SystemLanguage systemLanguage { get; set; }
		public static int targetFrameRate { get; set; }
		public static bool runInBackground { get; set; }
		public static bool genuine { get { return true; } }
		public static bool genuineCheckAvailable { get { return true; } }

		static Application() { Reset(); }

		internal static void Reset()
		{
			dataPath = Path.Combine(Path.GetTempPath(), "unity-standin", "Data");
			persistentDataPath = Path.Combine(Path.GetTempPath(), "unity-standin", "persistent");
			streamingAssetsPath = Path.Combine(dataPath, "StreamingAssets");
			version = "1.0";
			systemLanguage = SystemLanguage.English;
			targetFrameRate = -1;
		}

		// The player quits at the end of the frame (EngineLoop.hasQuit).
		public static void Quit() { EngineLoop.quitRequested = true; }

		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
	}

	// Kept in persistentDataPath/PlayerPrefs.json, written on every change.
	public static class PlayerPrefs
	{
		static Dictionary<string, JsonElement> prefs;

		static string file { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		static Dictionary<string, JsonElement> all
		{
			get
			{
				if (prefs == null)
					prefs = File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(file)) : new Dictionary<string, JsonElement>();
				return prefs;
			}
		}

		static void Set(string key, object value)
		{
			all[key] = JsonSerializer.SerializeToElement(value);
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(file, JsonSerializer.Serialize(all));
		}

		public static bool HasKey(string key) { return all.ContainsKey(key); }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }
		public static int GetInt(string key) { return GetInt(key, 0); }

		public static int GetInt(string key, int defaultValue)
		{
			JsonElement e;
			return all.TryGetValue(key, out e) && e.ValueKind == JsonValueKind.Number ? e.GetInt32() : defaultValue;
		}

		public static string GetString(string key, string defaultValue)
		{
			JsonElement e;
			return all.TryGetValue(key, out e) && e.ValueKind == JsonValueKind.String ? e.GetString() : defaultValue;
		}

		internal static void Reset() { prefs = null; }
	}

	// Set by the start or a test: SetKey for the keyboard, mousePosition and touchCount directly.
	public static class Input
	{
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();

		public static Vector3 mousePosition { get; set; }
		public static int touchCount { get; set; }
		public static bool multiTouchEnabled { get; set; }
		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }

		// A key pressed now is "down" until the end of the next frame.
		public static void SetKey(KeyCode key, bool pressed)
		{
			if (pressed && held.Add(key)) down.Add(key);
			if (!pressed) held.Remove(key);
		}

		internal static void EndFrame() { down.Clear(); }

		internal static void Reset()
		{
			held.Clear();
			down.Clear();
			mousePosition = Vector3.zero;
			touchCount = 0;
		}
	}

	public static class Screen
	{
		public static int width { get; set; }
		public static int height { get; set; }
		public static int sleepTimeout { get; set; }

		static Screen() { Reset(); }

		internal static void Reset() { width = 1920; height = 1080; }
	}
}

namespace UnityEngine.SceneManagement
{
	// The scene is swapped at the end of the frame: EngineLoop destroys the old scene's objects and hands the name
	// to EngineLoop.SceneLoader.
	public static class SceneManager
	{
		public static void LoadScene(string sceneName) { EngineLoop.pendingScene = sceneName; }
	}
}
