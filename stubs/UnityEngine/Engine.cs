// Stands in for Unity's player loop: scenes, prefabs, Instantiate and Destroy, Awake/Start/Update, coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Drives frames by hand: each Frame counts 1/30 s of real time, loads a requested scene, runs
	/// Start, FixedUpdate, Update, coroutines and LateUpdate on live, awoken, enabled scripts, then
	/// destroys what was queued; Instantiate copies a hierarchy by reflection.
	/// </summary>
	public class YieldInstruction { }

	public class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal bool done;
		internal object waitFor;
		internal float resumeAt;
		internal int stepFrame;
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		/// <summary>
		/// Only 0 or 1 here, unlike Unity, which reports fractions while loading.
		/// </summary>
		public float progress => isDone ? 1f : 0f;
	}

	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static bool building;
		static string pendingScene;
		static AsyncOperation pendingOperation;
		static float fixedTime;
		public static int frame;

		public static bool loadPending => pendingScene != null;

		public static void RegisterScene(string name, Action build) => scenes[name] = build;

		// Marks the object and all below it as a prefab: a template outside the scene.
		public static GameObject Prefab(GameObject go)
		{
			foreach (Transform t in go.transform.Descendants())
			{
				t.gameObject.isPrefab = true;
				objects.Remove(t.gameObject);
			}
			return go;
		}

		// Clears every object, coroutine and time count (tests start from here).
		public static void Reset()
		{
			foreach (GameObject o in objects) o.destroyed = true;
			objects.Clear(); destroyQueue.Clear(); coroutines.Clear();
			pendingScene = null; Time.time = 0; Time.realtimeSinceStartup = 0; Time.timeScale = 1; Time.fixedDeltaTime = 0.02f;
			Application.loadedLevelName = ""; Application.quit = false; Input.Clear(); fixedTime = 0; frame = 0;
		}

		internal static AsyncOperation RequestLoad(string name)
		{
			pendingScene = name;
			return pendingOperation = new AsyncOperation();
		}

		static void LoadScene(string name)
		{
			pendingScene = null;
			if (!scenes.TryGetValue(name, out Action build))
			{
				Debug.LogError("Level '" + name + "' is not in the build");
				return;
			}
			foreach (GameObject o in objects.ToArray())
				if (!o.transform.root.gameObject.keepOnLoad) DestroyNow(o);
			Application.loadedLevelName = name;
			Console.WriteLine("scene: " + name);
			building = true;
			try { build(); }
			finally { building = false; }
			foreach (GameObject o in objects.ToArray()) AwakeLive(o);
			pendingOperation.isDone = true;
		}

		// Runs Awake on the scripts of a live object and its live children that have not had it yet.
		internal static void AwakeLive(GameObject go)
		{
			if (building || !go.live) return;
			foreach (Transform t in go.transform.Descendants())
				if (t.gameObject.live)
					foreach (Component c in t.gameObject.components.ToArray())
						if (c is MonoBehaviour s && !s.awoken && !s.destroyed)
						{
							s.awoken = true;
							Call(s, "Awake", new object[0], false);
						}
		}

		static IEnumerable<MonoBehaviour> Running() =>
			objects.Where(o => o.live).SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(s => s.enabled && !s.destroyed && s.awoken).ToArray();

		// One frame of 1/30 s of real time.
		public static void Frame()
		{
			frame++;
			Input.NextFrame();
			Time.realtimeSinceStartup += 1f / 30f;
			Time.deltaTime = Time.timeScale / 30f;
			Time.time += Time.deltaTime;
			if (pendingScene != null) LoadScene(pendingScene);
			// The loop calls only Start, FixedUpdate, Update and LateUpdate, with Awake on
			// activation; unlike Unity, it never sends OnEnable, OnDisable, OnDestroy or collision
			// messages.
			foreach (MonoBehaviour s in Running())
				if (!s.started && s.enabled && s.gameObject.live && !s.destroyed)
				{
					s.started = true;
					Call(s, "Start", new object[0], false);
				}
			float delta = Time.deltaTime;
			fixedTime += delta;
			while (Time.fixedDeltaTime > 0 && fixedTime >= Time.fixedDeltaTime)
			{
				fixedTime -= Time.fixedDeltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				ForEachRunning("FixedUpdate");
			}
			Time.deltaTime = delta;
			ForEachRunning("Update");
			foreach (Coroutine c in coroutines.ToArray())
				if (c.stepFrame != frame && Ready(c)) Step(c);
			ForEachRunning("LateUpdate");
			foreach (Object o in destroyQueue.ToArray())
				if (o is GameObject go) DestroyNow(go);
				else if (o is Component c && c.gameObject)
				{
					c.destroyed = true;
					c.gameObject.components.Remove(c);
				}
			destroyQueue.Clear();
		}

		static void ForEachRunning(string method)
		{
			foreach (MonoBehaviour s in Running())
				if (s.started && s.enabled && s.gameObject.live && !s.destroyed) Call(s, method, new object[0], false);
		}

		static void DestroyNow(GameObject go)
		{
			go.transform.parent?.children.Remove(go.transform);
			foreach (Transform t in go.transform.Descendants())
			{
				t.gameObject.destroyed = true;
				foreach (Component c in t.gameObject.components) c.destroyed = true;
				objects.Remove(t.gameObject);
			}
		}

		// Calls a script's method by name, any visibility; an IEnumerator result runs as a coroutine.
		internal static bool Call(MonoBehaviour script, string name, object[] args, bool startRoutine)
		{
			MethodInfo m = Find(script.GetType(), name, args.Length);
			if (m == null) return false;
			object result;
			try { result = m.Invoke(script, args); }
			catch (TargetInvocationException e) { Report(e.InnerException); return true; }
			if (result is IEnumerator routine && (startRoutine || name == "Start")) StartCoroutine(script, routine);
			return true;
		}

		// As in Unity, a script's exception is logged and the game goes on.
		static void Report(Exception e) => Debug.LogError(e.GetType().Name + ": " + e.Message + " " + (e.StackTrace ?? "").Split('\n').Select(l => l.Trim()).FirstOrDefault(l => !l.StartsWith("at System.")));

		static MethodInfo Find(Type type, string name, int args)
		{
			if (methods.TryGetValue((type, name), out MethodInfo found)) return found != null && found.GetParameters().Length == args ? found : null;
			for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(mi => mi.Name == name && mi.GetParameters().Length == args);
			methods[(type, name)] = found;
			return found;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = owner, routine = routine };
			coroutines.Add(c);
			Step(c);
			return c;
		}

		static bool Ready(Coroutine c)
		{
			if (c.waitFor is Coroutine inner) return inner.done;
			if (c.waitFor is WaitForSeconds) return Time.time >= c.resumeAt;
			if (c.waitFor is AsyncOperation op) return op.isDone;
			return true;
		}

		static void Step(Coroutine c)
		{
			if (c.done) return;
			if (c.owner.destroyed || !c.owner.gameObject.live)
			{
				Finish(c);
				return;
			}
			c.stepFrame = frame;
			bool more;
			try { more = c.routine.MoveNext(); }
			catch (Exception e) { Report(e); more = false; }
			if (!more)
			{
				Finish(c);
				return;
			}
			object current = c.routine.Current;
			if (current is IEnumerator nested) current = StartCoroutine(c.owner, nested);
			if (current is WaitForSeconds wait) c.resumeAt = Time.time + wait.seconds;
			c.waitFor = current;
		}

		static void Finish(Coroutine c)
		{
			c.done = true;
			coroutines.Remove(c);
		}

		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = Copy(source.transform, null, map);
			copy.name = source.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Value is Component c && !(c is Transform)) Repoint(c, map);
			if (position.HasValue) copy.transform.position = position.Value;
			if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			AwakeLive(copy);
			return map[original];
		}

		static GameObject Copy(Transform source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject from = source.gameObject, to = new GameObject(from.name);
			map[from] = to;
			map[source] = to.transform;
			to.tag = from.tag;
			to.active = from.activeSelfState;
			if (parent != null) to.transform.parent = parent;
			to.transform.localPosition = source.localPosition;
			to.transform.localRotation = source.localRotation;
			to.transform.localScale = source.localScale;
			foreach (Component c in from.components)
			{
				if (c is Transform) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.gameObject = to;
				to.components.Add(n);
				map[c] = n;
				// Every instance field is copied, private and non-serialized ones too, unlike
				// Unity, which copies only serialized fields; a Material or PhysicMaterial is
				// cloned and other values are shared.
				foreach (FieldInfo f in Fields(c.GetType()))
					f.SetValue(n, f.GetValue(c) is Material || f.GetValue(c) is PhysicMaterial ? ((Object)f.GetValue(c)).Copy() : f.GetValue(c));
			}
			foreach (Transform child in source.children) Copy(child, to.transform, map);
			return to;
		}

		// A component's own fields, below Component and without MonoBehaviour's bookkeeping.
		static IEnumerable<FieldInfo> Fields(Type type)
		{
			for (Type t = type; t != typeof(Component); t = t.BaseType)
				if (t != typeof(MonoBehaviour))
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						yield return f;
		}

		// Fields of a copy that point into the copied hierarchy point to the copies.
		static void Repoint(Component c, Dictionary<Object, Object> map)
		{
			foreach (FieldInfo f in Fields(c.GetType()))
			{
				object value = f.GetValue(c);
				if (value is Object o && !ReferenceEquals(o, null) && map.TryGetValue(o, out Object to)) f.SetValue(c, to);
				else if (value is Object[] array && array.Any(e => !ReferenceEquals(e, null) && map.ContainsKey(e)))
				{
					Array copy = (Array)array.Clone();
					for (int i = 0; i < array.Length; i++)
						if (!ReferenceEquals(array[i], null) && map.TryGetValue(array[i], out Object e)) copy.SetValue(e, i);
					f.SetValue(c, copy);
				}
			}
		}
	}
}
