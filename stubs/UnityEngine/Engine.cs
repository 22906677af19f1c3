// Stand-in for Unity 3's UnityEngine: the frame loop the host drives (Engine), Time, Screen, Debug, Application, PlayerPrefs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
	// Not part of Unity: what the host calls to run the scene.
	public static class Engine
	{
		// One frame is 1/30 s of real time; Time.deltaTime is that times Time.timeScale.
		public const float Step = 1f / 30f;

		// The labels, buttons, boxes and textures of the last completed OnGUI pass, in screen (GUI) coordinates.
		public static List<GuiItem> Drawn = new List<GuiItem>();
		// Set by Application.Quit.
		public static bool QuitRequested;
		// Where Debug.Log, Debug.LogError ("Error: ...") and Application.OpenURL ("OpenURL: ...") print.
		public static Action<string> Log = Console.WriteLine;
		// Exceptions thrown by the game's methods are logged and the frame goes on, as in Unity; true rethrows them.
		public static bool ThrowExceptions;
		// The extra scenes that Application.LoadLevelAdditiveAsync loads, by name: each is one object the host builds.
		public static readonly Dictionary<string, GameObject> AdditiveLevels = new Dictionary<string, GameObject>();

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<GameObject> toDestroy = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<PendingInvoke> invokes = new List<PendingInvoke>();
		internal static int frameCount;

		internal class PendingInvoke { public MonoBehaviour owner; public string method; public double due; }

		// Empties the scene and all engine state (PlayerPrefs, Log and ThrowExceptions are kept).
		public static void Reset()
		{
			foreach (GameObject go in objects)
			{
				go.destroyed = true;
				foreach (Component c in go.components) c.destroyed = true;
			}
			objects.Clear();
			toDestroy.Clear();
			coroutines.Clear();
			invokes.Clear();
			AdditiveLevels.Clear();
			frameCount = 0;
			Time.Reset();
			Input.Reset();
			GUI.Reset();
			Drawn = new List<GuiItem>();
			QuitRequested = false;
			Physics.Reset();
		}

		// Runs frames for that many seconds of real time (ceil(seconds * 30) frames), stopping early on Application.Quit.
		public static void Run(float seconds)
		{
			int n = (int)Math.Ceiling(seconds * 30 - 1e-4);
			for (int i = 0; i < n && !QuitRequested; i++) Frame();
		}

		// Held until released. A key pressed and released between two frames is still seen held for one frame.
		public static void SetKey(KeyCode key, bool down) { Input.SetKey(key, down); }
		// A left click at GUI coordinates (top-left origin) during the next frame; released the frame after.
		public static void Click(float x, float y) { Input.Click(x, y); }

		// One frame: Awake, Start, Update, due Invokes, coroutines, animations, physics, OnGUI, then the Destroys (with the
		// autodestruct effects that no longer emit: no particles are simulated, so theirs are gone at once).
		public static void Frame()
		{
			frameCount++;
			Time.BeginFrame();
			Input.BeginFrame();

			foreach (MonoBehaviour mb in Behaviours(false)) Awake(mb);
			foreach (MonoBehaviour mb in Behaviours(true))
				if (mb.awoken && !mb.started && Live(mb)) { mb.started = true; Call(mb, "Start"); }
			foreach (MonoBehaviour mb in Behaviours(true))
				if (mb.started && Live(mb)) Call(mb, "Update");

			RunInvokes();
			RunCoroutines();

			foreach (GameObject go in objects.ToArray())
				if (go.activeInHierarchy)
					foreach (Component c in go.components.ToArray())
						if (c is Animation && ((Animation)c).enabled && !c.destroyed) ((Animation)c).Advance(Time.deltaTime);
						else if (c is ParticleAnimator && ((ParticleAnimator)c).autodestruct && !go.particleEmitter.emit) Object.Destroy(go);

			Physics.Step(Time.deltaTime);

			GUI.BeginPass();
			foreach (MonoBehaviour mb in Behaviours(true))
				if (mb.started && Live(mb)) Call(mb, "OnGUI");
			Drawn = GUI.EndPass();

			while (toDestroy.Count > 0)
			{
				GameObject[] batch = toDestroy.ToArray();
				toDestroy.Clear();
				foreach (GameObject go in batch) DestroyNow(go);
			}
			Input.EndFrame();
		}

		internal static void Awake(MonoBehaviour mb)
		{
			if (!mb.awoken && mb.gameObject.activeInHierarchy) { mb.awoken = true; Call(mb, "Awake"); }
		}

		static bool Live(MonoBehaviour mb) { return !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy; }

		// The behaviours of the objects active in the scene (a snapshot, in creation order).
		static List<MonoBehaviour> Behaviours(bool onlyEnabled)
		{
			var list = new List<MonoBehaviour>();
			foreach (GameObject go in objects)
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
					{
						MonoBehaviour mb = c as MonoBehaviour;
						if (mb != null && !mb.destroyed && (!onlyEnabled || mb.enabled)) list.Add(mb);
					}
			return list;
		}

		static void Call(MonoBehaviour mb, string message)
		{
			MethodInfo m = Messages.Find(mb.GetType(), message);
			if (m != null) Messages.Deliver(mb, m, null);
		}

		internal static void DestroyNow(GameObject go)
		{
			if (go.destroyed) return;
			foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
			go.destroyed = true;
			foreach (Component c in go.components) c.destroyed = true;
			Transform p = go.transform.parent;
			if (p != null) p.children.Remove(go.transform);
			objects.Remove(go);
			invokes.RemoveAll(i => i.owner.destroyed);
			foreach (Coroutine co in coroutines) if (co.owner.destroyed) co.done = true;
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float delay)
		{
			invokes.Add(new PendingInvoke { owner = owner, method = method, due = Time.exactTime + delay });
		}

		// Due calls (scaled time), oldest due first. An invoke waits while its object is inactive.
		static void RunInvokes()
		{
			var due = invokes.FindAll(i => i.due <= Time.exactTime + 1e-6);
			due.Sort((a, b) => a.due.CompareTo(b.due));
			foreach (PendingInvoke i in due)
			{
				if (!invokes.Contains(i)) continue;
				if (i.owner.destroyed) { invokes.Remove(i); continue; }
				if (!i.owner.gameObject.activeInHierarchy) continue;
				invokes.Remove(i);
				MethodInfo m = Messages.Find(i.owner.GetType(), i.method);
				if (m == null) Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called.");
				else Messages.Deliver(i.owner, m, null);
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var co = new Coroutine { owner = owner, lastStepFrame = frameCount };
			co.stack.Push(routine);
			coroutines.Add(co);
			Resume(co);
			return co;
		}

		// Each coroutine resumes at most once a frame, not in the frame it was started or last resumed; it waits while
		// its object is inactive and ends when the object is destroyed.
		static void RunCoroutines()
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done) continue;
				if (co.owner.destroyed) { co.done = true; continue; }
				if (!co.owner.gameObject.activeInHierarchy || co.lastStepFrame == frameCount) continue;
				if (Time.exactTime + 1e-6 < co.waitUntil) continue;
				if (co.waitFor != null && !co.waitFor.done) continue;
				co.waitFor = null;
				co.waitUntil = double.NegativeInfinity;
				co.lastStepFrame = frameCount;
				Resume(co);
			}
			coroutines.RemoveAll(c => c.done);
		}

		// Runs the coroutine up to its next yield: null (or anything else) = next frame, WaitForSeconds = scaled time,
		// AsyncOperation = done at once, Coroutine = when it ends, IEnumerator = runs nested.
		static void Resume(Coroutine co)
		{
			while (!co.done)
			{
				if (co.stack.Count == 0) { co.done = true; return; }
				IEnumerator top = co.stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception e)
				{
					co.done = true;
					if (ThrowExceptions) throw;
					Log(e.GetType().FullName + ": " + e.Message + "\n" + e.StackTrace);
					return;
				}
				if (!moved) { co.stack.Pop(); continue; }
				object y = top.Current;
				if (y is WaitForSeconds) { co.waitUntil = Time.exactTime + ((WaitForSeconds)y).seconds; return; }
				if (y is AsyncOperation) continue;
				if (y is Coroutine) { if (((Coroutine)y).done) continue; co.waitFor = (Coroutine)y; return; }
				if (y is IEnumerator) { co.stack.Push((IEnumerator)y); continue; }
				return;
			}
		}
	}

	public static class Time
	{
		static double scaledTime;
		static float scale = 1f;

		public static float deltaTime { get; private set; }
		public static float timeScale { get { return scale; } set { scale = value < 0 ? 0 : value; } }
		// Scaled time at the start of this frame.
		internal static double exactTime { get { return scaledTime; } }

		internal static void BeginFrame()
		{
			// Fixed step. In Unity, deltaTime is the measured length of the previous frame, so it
			// varies with frame rate.
			deltaTime = Engine.Step * scale;
			scaledTime += deltaTime;
		}
		internal static void Reset()
		{
			scaledTime = 0;
			scale = 1f;
			deltaTime = 0;
		}
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed size in this stub. Unity reports the actual screen or window resolution.
		/// </summary>
		public static int width { get { return 960; } }
		public static int height { get { return 640; } }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Log(Text(message)); }
		/// <summary>
		/// The context is ignored here. In Unity it marks the object the console entry points to.
		/// </summary>
		public static void Log(object message, Object context) { Log(message); }
		public static void LogError(object message) { Engine.Log("Error: " + Text(message)); }
		public static void LogError(object message, Object context) { LogError(message); }
		static string Text(object message) { return message == null ? "Null" : message.ToString(); }
	}

	public static class Application
	{
		/// <summary>
		/// Only logged. Unity opens the address in the system's browser.
		/// </summary>
		public static void OpenURL(string url) { Engine.Log("OpenURL: " + url); }
		public static void Quit() { Engine.QuitRequested = true; }
		// Adds a copy of the host's object for that scene, under the object's own name; the operation is done at once.
		public static AsyncOperation LoadLevelAdditiveAsync(string levelName)
		{
			GameObject level;
			// An unknown name does nothing here, not even a log line. Unity logs an error for a
			// level that is not in the build.
			if (Engine.AdditiveLevels.TryGetValue(levelName, out level))
				Object.Instantiate(level).name = level.name;
			return new AsyncOperation();
		}
	}

	// Ints and floats in a plain text file ("i|f <tab> key <tab> value"), written on each change.
	public static class PlayerPrefs
	{
		static string filePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".samsuicide_prefs");
		static Dictionary<string, object> values;

		// Setting the path reloads the values from that file (a missing file means no values).
		public static string path { set { filePath = value; values = null; } }

		static Dictionary<string, object> Values
		{
			get
			{
				if (values == null) Load();
				return values;
			}
		}

		public static int GetInt(string key) { object v; return Values.TryGetValue(key, out v) && v is int ? (int)v : 0; }
		public static float GetFloat(string key) { object v; return Values.TryGetValue(key, out v) && v is float ? (float)v : 0f; }
		/// <summary>
		/// Each set writes the file at once. Unity keeps changes in memory and writes them to disk
		/// when the application quits.
		/// </summary>
		public static void SetInt(string key, int value) { Values[key] = value; Save(); }
		public static void SetFloat(string key, float value) { Values[key] = value; Save(); }
		public static void DeleteAll() { Values.Clear(); Save(); }

		static void Save()
		{
			var sb = new StringBuilder();
			foreach (KeyValuePair<string, object> p in Values)
			{
				string text = Convert.ToString(p.Value, System.Globalization.CultureInfo.InvariantCulture);
				sb.Append(p.Value is int ? "i" : "f").Append('\t').Append(p.Key).Append('\t').Append(text).Append('\n');
			}
			string dir = Path.GetDirectoryName(Path.GetFullPath(filePath));
			if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
			File.WriteAllText(filePath, sb.ToString());
		}

		static void Load()
		{
			values = new Dictionary<string, object>();
			if (!File.Exists(filePath)) return;
			foreach (string line in File.ReadAllLines(filePath))
			{
				string[] parts = line.Split('\t');
				if (parts.Length != 3) continue;
				string key = parts[1], text = parts[2];
				var inv = System.Globalization.CultureInfo.InvariantCulture;
				int i; float f;
				if (parts[0] == "i" && int.TryParse(text, System.Globalization.NumberStyles.Integer, inv, out i)) values[key] = i;
				else if (parts[0] == "f" && float.TryParse(text, System.Globalization.NumberStyles.Float, inv, out f)) values[key] = f;
			}
		}
	}
}
