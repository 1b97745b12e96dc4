// Stand-in for Unity's player loop: message calls, the frame order, coroutines and scene loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal float resumeAt;
		internal bool endOfFrame;
	}

	public sealed class AsyncOperation : YieldInstruction
	{
		internal string scene;
		internal float startedAt;
		// Rises to 0.9 over half a second; then the scene loads.
		public float progress { get { return Math.Min(0.9f, (Time.realtimeSinceStartup - startedAt) / 0.5f * 0.9f); } }
	}

	internal static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> toDestroy = new List<Object>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<Animation> animations = new List<Animation>();
		internal static List<MonoBehaviour> newBehaviours;
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		internal static IEnumerable<MonoBehaviour> Behaviours()
		{
			return objects.ToList().Where(o => !o.destroyed && o.activeInHierarchy)
				.SelectMany(o => o.components.OfType<MonoBehaviour>().ToList()).Where(b => !b.destroyed);
		}

		// Found by name on the most derived class that has it, private and inherited ones included.
		internal static void Call(MonoBehaviour b, string name, object arg)
		{
			var key = (b.GetType(), name);
			if (!methods.TryGetValue(key, out MethodInfo m))
			{
				for (Type t = b.GetType(); t != null && m == null; t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == name);
				methods[key] = m;
			}
			if (m == null) return;
			try
			{
				object result = m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg });
				if (result is IEnumerator e) b.StartCoroutine(e);
			}
			catch (TargetInvocationException e)
			{
				// As Unity does, the exception is logged and the frame goes on.
				Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " in " + b.GetType().Name + "." + name
					+ e.InnerException.StackTrace?.Split('\n').FirstOrDefault());
			}
		}

		internal static void Added(Component c)
		{
			if (c is Animation a) animations.Add(a);
			if (!(c is MonoBehaviour b)) return;
			if (newBehaviours != null) newBehaviours.Add(b);
			else if (b.gameObject.activeInHierarchy) Wake(b);
		}

		static void Wake(MonoBehaviour b)
		{
			if (b.awoken || b.destroyed) return;
			b.awoken = true;
			Call(b, "Awake", null);
			if (b.enabled && !b.destroyed) Call(b, "OnEnable", null);
		}

		static IEnumerable<GameObject> Tree(GameObject go)
		{
			yield return go;
			foreach (Transform child in go.transform.children.ToList())
				foreach (GameObject g in Tree(child.gameObject)) yield return g;
		}

		internal static void Activated(GameObject go)
		{
			if (newBehaviours != null) return;
			foreach (GameObject g in Tree(go).Where(x => x.activeInHierarchy).ToList())
				foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
				{
					if (!b.awoken) Wake(b);
					else if (b.enabled) Call(b, "OnEnable", null);
				}
		}

		// A coroutine stops with its object.
		internal static void Deactivated(GameObject go)
		{
			coroutines.RemoveAll(c => !c.owner.gameObject.activeInHierarchy);
		}

		// Runs the coroutine to its next yield.
		internal static void Step(Coroutine c)
		{
			coroutines.Remove(c);
			if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) return;
			try
			{
				if (!c.routine.MoveNext()) return;
			}
			catch (Exception e)
			{
				Debug.LogError(e.GetType().Name + ": " + e.Message + " in a coroutine of " + c.owner.GetType().Name);
				return;
			}
			object y = c.routine.Current;
			c.endOfFrame = y is WaitForEndOfFrame;
			// A yielded Coroutine or AsyncOperation falls to float.MinValue here, so the caller
			// resumes on the next frame, unlike Unity, which holds it until that nested routine
			// finishes or the load is done.
			c.resumeAt = y is WaitForSeconds w ? Time.time + w.seconds : float.MinValue;
			coroutines.Add(c);
		}

		static void Resume(bool endOfFrame)
		{
			foreach (Coroutine c in coroutines.ToList())
				if (coroutines.Contains(c) && c.endOfFrame == endOfFrame && Time.time + 1e-4f >= c.resumeAt) Step(c);
		}

		internal static void Frame(float seconds)
		{
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.realtimeSinceStartup += seconds;
			foreach (GameObject go in objects.ToList())
			{
				Rigidbody r = go.GetComponent<Rigidbody>();
				// Motion here is velocity times scaled frame time, once per frame, with no
				// gravity, collisions or use of angularVelocity, unlike Unity's physics step,
				// which applies gravity by default.
				if (r != null && go.activeInHierarchy) go.transform.position += r.velocity * Time.deltaTime;
			}
			foreach (MonoBehaviour b in Behaviours().Where(b => b.enabled && !b.started))
			{
				b.started = true;
				Call(b, "Start", null);
			}
			foreach (MonoBehaviour b in Behaviours().Where(b => b.enabled && b.started)) Call(b, "Update", null);
			Resume(false);
			foreach (Animation a in animations.ToList())
				if (!a.destroyed && a.gameObject.activeInHierarchy) a.Step(Time.deltaTime);
			foreach (MonoBehaviour b in Behaviours().Where(b => b.enabled && b.started)) Call(b, "LateUpdate", null);
			Resume(true);
			DestroyPending();
			Input.keyDown = null;
			if (Application.pending != null)
			{
				object scene = Application.pending;
				Application.pending = null;
				Load(scene, true);
			}
			else if (Application.async != null && Application.async.progress >= 0.9f)
			{
				AsyncOperation op = Application.async;
				Application.async = null;
				Load(op.scene, true);
			}
		}

		static void DestroyPending()
		{
			while (toDestroy.Count > 0)
			{
				List<Object> list = toDestroy.ToList();
				toDestroy.Clear();
				foreach (Object o in list) Kill(o);
			}
		}

		/// <summary>
		/// No OnDisable or OnDestroy message is sent to the removed behaviours in this stub, unlike
		/// Unity, which calls both on destruction.
		/// </summary>
		static void Kill(Object o)
		{
			if (o.destroyed) return;
			if (o is GameObject go)
			{
				foreach (GameObject g in Tree(go).Reverse().ToList())
				{
					foreach (Component c in g.components) c.destroyed = true;
					g.destroyed = true;
					objects.Remove(g);
				}
				go.transform.parent?.children.Remove(go.transform);
			}
			else
			{
				o.destroyed = true;
				((Component)o).gameObject.components.Remove((Component)o);
			}
			coroutines.RemoveAll(c => c.owner.destroyed);
			animations.RemoveAll(a => a.destroyed);
		}

		internal static void Load(object scene, bool sendLoaded)
		{
			var entry = scene is int i ? Application.scenes.FirstOrDefault(s => s.Key == i)
				: Application.scenes.FirstOrDefault(s => s.Value.Item1 == (string)scene);
			if (entry.Value.Item2 == null)
			{
				Debug.LogError("Level '" + scene + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			foreach (GameObject go in objects.Where(o => o.transform.parent == null && !o.persistent).ToList()) Kill(go);
			Application.loadedLevel = entry.Key;
			Application.loadedLevelName = entry.Value.Item1;
			newBehaviours = new List<MonoBehaviour>();
			try { entry.Value.Item2(); }
			finally
			{
				List<MonoBehaviour> built = newBehaviours;
				newBehaviours = null;
				foreach (MonoBehaviour b in built.Where(b => b.gameObject.activeInHierarchy)) Wake(b);
			}
			if (sendLoaded)
				foreach (MonoBehaviour b in Behaviours()) Call(b, "OnLevelWasLoaded", entry.Key);
			// What the new scene destroyed in Awake is gone before its first Start.
			DestroyPending();
		}

		internal static void Reset()
		{
			objects.Clear(); toDestroy.Clear(); coroutines.Clear(); animations.Clear();
			Time.time = Time.realtimeSinceStartup = Time.deltaTime = 0f;
			Time.timeScale = 1f;
			AudioListener.volume = 1f;
			Input.touchCount = 0;
			Application.pending = null;
			Application.async = null;
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
		public static float timeScale = 1f;
	}

	public static class Application
	{
		internal static SortedDictionary<int, Tuple<string, Action>> scenes = new SortedDictionary<int, Tuple<string, Action>>();
		internal static object pending;
		internal static AsyncOperation async;
		public static int targetFrameRate;
		/// <summary>
		/// Fixed at English here unless set, unlike Unity, which reports the device's language.
		/// </summary>
		public static SystemLanguage systemLanguage = SystemLanguage.English;
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; }

		public static void LoadLevel(string name) { pending = name; }
		public static void LoadLevel(int index) { pending = index; }
		public static AsyncOperation LoadLevelAsync(string name)
		{
			async = new AsyncOperation { scene = name, startedAt = Time.realtimeSinceStartup };
			return async;
		}

		// The stand-in's own calls, for the host.
		public static void RegisterScene(int index, string name, Action build) { scenes[index] = Tuple.Create(name, build); }
		public static void Frame(float seconds) { Engine.Frame(seconds); }
		// Starts afresh, as a new run of the player: no objects, the first scene loaded without OnLevelWasLoaded.
		public static void Start(int scene) { Engine.Reset(); PlayerPrefs.Load(); Engine.Load(scene, false); }
		public static void Quit()
		{
			// The run is not ended here: later Frame calls still work, unlike a Unity player,
			// where Quit closes the application.
			foreach (MonoBehaviour b in Engine.Behaviours()) Engine.Call(b, "OnApplicationQuit", null);
			PlayerPrefs.Save();
		}
		// Every live object, inactive ones included.
		public static IEnumerable<GameObject> Objects { get { return Engine.objects.Where(o => !o.destroyed).ToList(); } }
	}

	public enum SystemLanguage { English, Japanese, French, German, Spanish, Chinese, Korean, Unknown }
}
