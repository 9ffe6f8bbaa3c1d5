// Stand-in for the Unity player loop: lifecycle messages, Invoke, coroutines, Destroy, scene loading and the fixed frame step.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>
		/// Each Frame call moves time forward by exactly this step, scaled by timeScale, whatever
		/// the wall clock says, so realtimeSinceStartup is also just frames times this step; Unity
		/// measures real elapsed time for both.
		/// </summary>
		public const float FrameTime = 1f / 60f;
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<MonoBehaviour> startQueue = new List<MonoBehaviour>();
		static readonly List<KeyValuePair<float, Object>> destroyQueue = new List<KeyValuePair<float, Object>>();
		static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly List<string> sceneOrder = new List<string>();
		static readonly Dictionary<string, MethodInfo> methodCache = new Dictionary<string, MethodInfo>();
		static string pendingLevel, pendingAdditive;
		static bool building;
		static float fixedTime;


		class Invocation { public MonoBehaviour target; public string method; public float time, repeat; }

		public static void RegisterScene(string name, Action build) { scenes[name] = build; sceneOrder.Add(name); }
		internal static int SceneIndex(string name) { return sceneOrder.IndexOf(name); }
		internal static string SceneName(int index) { return index >= 0 && index < sceneOrder.Count ? sceneOrder[index] : null; }

		internal static void Register(GameObject go) { objects.Add(go); }
		public static IEnumerable<GameObject> Live() { return objects.Where(g => !g.destroyed && g.activeInHierarchy).ToList(); }
		internal static IEnumerable<Object> LiveComponents(Type type)
		{
			foreach (var g in Live())
				foreach (var c in g.components.ToList())
					if (!c.destroyed && type.IsInstanceOfType(c)) yield return c;
		}

		/// <summary>Marks a hierarchy as a prefab: an inactive template outside the scene.</summary>
		public static GameObject MakePrefab(GameObject root)
		{
			foreach (var t in root.transform.SelfAndDescendants()) { t.gameObject.isPrefab = true; objects.Remove(t.gameObject); }
			root.dontDestroy = true;
			return root;
		}

		// ---------- messages ----------
		public static MethodInfo FindMethod(Type type, string name, int args)
		{
			string key = type.FullName + ":" + name + ":" + args;
			MethodInfo found;
			if (methodCache.TryGetValue(key, out found)) return found;
			for (var t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args && !m.IsGenericMethod);
			return methodCache[key] = found;
		}

		static bool Call(MonoBehaviour mb, MethodInfo m, object[] args)
		{
			try
			{
				var r = m.Invoke(mb, args);
				if (r is IEnumerator e) StartCoroutine(mb, e);
			}
			catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException); }
			catch (ArgumentException ex) { Debug.LogException(ex); }
			return true;
		}

		/// <summary>SendMessage's rule: the one-argument form when a value is sent and exists, else the parameterless one.</summary>
		internal static bool Send(MonoBehaviour mb, string name, object value, bool hasValue)
		{
			if (mb.destroyed) return false;
			var m = hasValue ? FindMethod(mb.GetType(), name, 1) ?? FindMethod(mb.GetType(), name, 0) : FindMethod(mb.GetType(), name, 0) ?? FindMethod(mb.GetType(), name, 1);
			if (m == null) return false;
			var ps = m.GetParameters();
			object[] args = ps.Length == 0 ? new object[0] : new[] { value ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
			return Call(mb, m, args);
		}

		internal static void Message(MonoBehaviour mb, string name, params object[] args)
		{
			var m = FindMethod(mb.GetType(), name, args.Length);
			if (m != null) Call(mb, m, args);
		}

		/// <summary>Sends a message to every live behaviour on a game object (collision, trigger and mouse events).</summary>
		public static void SendToObject(GameObject go, string name, params object[] args)
		{
			// Disabled behaviours are skipped here, while Unity also sends collision and trigger
			// messages to disabled behaviours so they can enable themselves in response.
			foreach (var mb in go.components.OfType<MonoBehaviour>().ToList())
				if (!mb.destroyed && mb.enabled) Message(mb, name, args);
		}

		// ---------- lifecycle ----------
		internal static Component AddComponent(GameObject go, Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			go.Attach(c);
			if (c is MonoBehaviour mb && !building && go.activeInHierarchy) Wake(mb);
			return c;
		}

		static void Wake(MonoBehaviour mb)
		{
			if (!mb.awoken)
			{
				mb.awoken = true;
				Message(mb, "Awake");
			}
			if (mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy)
			{
				Message(mb, "OnEnable");
				QueueStart(mb);
			}
		}

		static void QueueStart(MonoBehaviour mb)
		{
			if (mb.started || mb.startQueued) return;
			mb.startQueued = true;
			startQueue.Add(mb);
		}

		internal static void ActiveChanged(GameObject go, bool nowActive)
		{
			foreach (var t in go.transform.SelfAndDescendants().ToList())
			{
				if (t.gameObject != go && !t.gameObject.activeSelf) continue;
				foreach (var mb in t.gameObject.components.OfType<MonoBehaviour>().ToList())
				{
					if (nowActive) { if (!building) Wake(mb); }
					else if (mb.awoken && mb.enabled) Message(mb, "OnDisable");
				}
			}
		}

		internal static void EnabledChanged(MonoBehaviour mb, bool enabled)
		{
			if (!mb.awoken || !mb.gameObject.activeInHierarchy) return;
			if (enabled) { Message(mb, "OnEnable"); QueueStart(mb); }
			else Message(mb, "OnDisable");
		}

		static void RunStarts()
		{
			var batch = startQueue.ToList();
			startQueue.Clear();
			foreach (var mb in batch)
			{
				mb.startQueued = false;
				if (mb.destroyed || mb.started) continue;
				if (!mb.enabled || !mb.gameObject.activeInHierarchy) continue;
				mb.started = true;
				Message(mb, "Start");
			}
		}

		static void ForEachBehaviour(string method)
		{
			foreach (var go in Live())
				foreach (var mb in go.components.OfType<MonoBehaviour>().ToList())
					if (!mb.destroyed && mb.enabled && mb.started && go.activeInHierarchy && FindMethod(mb.GetType(), method, 0) != null)
						Message(mb, method);
		}

		// ---------- destroy ----------
		internal static void ScheduleDestroy(Object obj, float delay)
		{
			destroyQueue.Add(new KeyValuePair<float, Object>(Time.time + delay, obj));
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject go)
			{
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				foreach (var t in go.transform.SelfAndDescendants().ToList())
				{
					bool wasActive = t.gameObject.activeInHierarchy;
					foreach (var mb in t.gameObject.components.OfType<MonoBehaviour>().ToList())
						if (mb.awoken)
						{
							if (wasActive && mb.enabled) Message(mb, "OnDisable");
							Message(mb, "OnDestroy");
						}
					foreach (var c in t.gameObject.components) c.destroyed = true;
					t.gameObject.destroyed = true;
					objects.Remove(t.gameObject);
				}
			}
			else if (obj is Component c)
			{
				if (c is MonoBehaviour mb && mb.awoken)
				{
					if (mb.enabled && mb.gameObject.activeInHierarchy) Message(mb, "OnDisable");
					Message(mb, "OnDestroy");
				}
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
			else obj.destroyed = true;
			invokes.RemoveAll(i => i.target.destroyed);
			coroutines.RemoveAll(co => co.owner.destroyed);
		}

		// ---------- instantiate ----------
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			var srcGo = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			var copy = CloneHierarchy(srcGo, null, map);
			// With no position given, the clone's root takes the original's local position as its
			// world position, since it has no parent; Unity keeps the original's world position,
			// so the two differ when the original sits under a moved parent.
			if (position.HasValue) copy.transform.localPosition = position.Value;
			if (rotation.HasValue) copy.transform.localRotation = rotation.Value;
			foreach (var pair in map)
				if (pair.Key is Component sc && !(sc is Transform)) CopyFields(sc, (Component)pair.Value, map);
			copy.dontDestroy = false;
			if (!building && copy.activeInHierarchy)
				foreach (var t in copy.transform.SelfAndDescendants().ToList())
					if (t.gameObject.activeInHierarchy)
						foreach (var mb in t.gameObject.components.OfType<MonoBehaviour>().ToList()) Wake(mb);
			return map[original];
		}

		static GameObject CloneHierarchy(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(parent == null ? src.name + "(Clone)" : src.name);
			map[src] = go;
			go.tag = src.tag; go.activeSelfValue = src.activeSelfValue;
			go.transform.SetParentLocal(parent);
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localRotation = src.transform.localRotation;
			go.transform.localScale = src.transform.localScale;
			map[src.transform] = go.transform;
			foreach (var c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				var n = (Component)Activator.CreateInstance(c.GetType(), true);
				go.Attach(n);
				map[c] = n;
			}
			foreach (var child in src.transform.children.ToList()) CloneHierarchy(child.gameObject, go.transform, map);
			return go;
		}

		static readonly HashSet<Type> engineTypes = new HashSet<Type> { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour) };

		static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
		{
			if (src is Behaviour sb) ((Behaviour)dst).enabledValue = sb.enabledValue;
			for (var t = src.GetType(); t != null && !engineTypes.Contains(t); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsInitOnly && !typeof(Delegate).IsAssignableFrom(f.FieldType))
						f.SetValue(dst, CopyValue(f.GetValue(src), map));
		}

		static object CopyValue(object v, Dictionary<Object, Object> map)
		{
			if (v == null || v is string || v.GetType().IsPrimitive || v.GetType().IsEnum) return v;
			if (v is Object o) { Object m; return map.TryGetValue(o, out m) ? m : o; }
			if (v is Array a)
			{
				var na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map), i);
				return na;
			}
			var type = v.GetType();
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				var nl = (IList)Activator.CreateInstance(type);
				foreach (var e in (IList)v) nl.Add(CopyValue(e, map));
				return nl;
			}
			if (type.IsSerializable && !type.IsValueType && type.Namespace != "System")
			{
				var n = Activator.CreateInstance(type, true);
				foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					f.SetValue(n, CopyValue(f.GetValue(v), map));
				return n;
			}
			return v;
		}

		// ---------- invoke ----------
		internal static void AddInvoke(MonoBehaviour mb, string method, float delay, float repeat)
		{
			if (FindMethod(mb.GetType(), method, 0) == null)
			{
				Debug.LogError("Trying to Invoke method: " + mb.GetType().Name + "." + method + " couldn't be called.");
				return;
			}
			invokes.Add(new Invocation { target = mb, method = method, time = Time.time + delay, repeat = repeat });
		}
		internal static void CancelInvoke(MonoBehaviour mb, string method) { invokes.RemoveAll(i => i.target == (object)mb && (method == null || i.method == method)); }

		static void RunInvokes()
		{
			foreach (var inv in invokes.Where(i => i.time <= Time.time).OrderBy(i => i.time).ToList())
			{
				if (!invokes.Contains(inv)) continue;
				if (inv.target.destroyed) { invokes.Remove(inv); continue; }
				if (inv.repeat > 0) inv.time += inv.repeat; else invokes.Remove(inv);
				Message(inv.target, inv.method);
			}
		}

		// ---------- coroutines ----------
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var co = new Coroutine { owner = owner };
			co.stack.Push(routine);
			coroutines.Add(co);
			Step(co);
			return co;
		}

		static void Step(Coroutine co)
		{
			co.lastFrame = Time.frameCount;
			co.wait = null;
			while (co.stack.Count > 0)
			{
				bool more;
				try { more = co.stack.Peek().MoveNext(); }
				catch (Exception ex) { Debug.LogException(ex); more = false; co.stack.Clear(); }
				if (!more) { co.stack.Pop(); continue; }
				var y = co.stack.Peek().Current;
				if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
				co.wait = y;
				if (y is WaitForSeconds w) co.resumeAt = Time.time + w.seconds;
				return;
			}
			co.done = true;
			coroutines.Remove(co);
		}

		static bool Ready(Coroutine co)
		{
			switch (co.wait)
			{
				case WaitForSeconds _: return Time.time >= co.resumeAt;
				case Coroutine c: return c.done;
				case AsyncOperation a: return a.isDone;
				case WWW w: return w.isDone;
				// Any other yielded value, null included, resumes on the next frame's coroutine
				// pass before LateUpdate; Unity resumes WaitForFixedUpdate after FixedUpdate and
				// WaitForEndOfFrame after rendering.
				default: return true;
			}
		}

		static void RunCoroutines()
		{
			foreach (var co in coroutines.ToList())
			{
				if (co.done || co.lastFrame == Time.frameCount || !coroutines.Contains(co)) continue;
				if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { coroutines.Remove(co); co.done = true; continue; }
				if (Ready(co)) Step(co);
			}
		}

		// ---------- scenes ----------
		internal static void RequestLoad(string name) { pendingLevel = name; }
		internal static AsyncOperation RequestAdditive(string name) { pendingAdditive = name; return new AsyncOperation(); }

		/// <summary>Loads a scene at once: destroys all but DontDestroyOnLoad objects, builds the scene, wakes it.</summary>
		public static void LoadScene(string name)
		{
			Action build;
			if (!scenes.TryGetValue(name, out build)) { Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings."); return; }
			foreach (var go in objects.Where(g => g.transform.parent == null && !g.dontDestroy && !g.destroyed).ToList()) DestroyNow(go);
			var survivors = objects.ToList();
			Application.loadedLevelName = name;
			Application.loadedLevel = SceneIndex(name);
			Console.WriteLine("[scene] " + name);
			BuildAndWake(build);
			foreach (var go in survivors.Where(g => !g.destroyed && g.activeInHierarchy))
				foreach (var mb in go.components.OfType<MonoBehaviour>().ToList())
					if (mb.awoken && mb.enabled) Message(mb, "OnLevelWasLoaded", Application.loadedLevel);
		}

		static void BuildAndWake(Action build)
		{
			int before = objects.Count;
			building = true;
			try { build(); } finally { building = false; }
			foreach (var go in objects.Skip(before).ToList())
				if (!go.destroyed && go.activeInHierarchy)
					foreach (var mb in go.components.OfType<MonoBehaviour>().ToList())
						if (!mb.awoken) Wake(mb);
		}

		// ---------- the frame ----------
		public static void Frame()
		{
			Time.frameCount++;
			Time.realtimeSinceStartup += FrameTime;
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			fixedTime += Time.deltaTime;
			while (fixedTime >= Time.fixedDeltaTime && Time.timeScale > 0)
			{
				fixedTime -= Time.fixedDeltaTime;
				var dt = Time.deltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				RunStarts();
				ForEachBehaviour("FixedUpdate");
				Physics.Step(Time.fixedDeltaTime);
				Time.deltaTime = dt;
			}
			RunStarts();
			ForEachBehaviour("Update");
			RunInvokes();
			RunCoroutines();
			ForEachBehaviour("LateUpdate");
			EndOfFrame();
		}

		static void EndOfFrame()
		{
			foreach (var d in destroyQueue.Where(d => d.Key <= Time.time).ToList())
			{
				destroyQueue.Remove(d);
				DestroyNow(d.Value);
			}
			Input.EndFrame();
			if (pendingAdditive != null)
			{
				Action build;
				var name = pendingAdditive; pendingAdditive = null;
				if (scenes.TryGetValue(name, out build)) BuildAndWake(build);
			}
			if (pendingLevel != null)
			{
				var name = pendingLevel; pendingLevel = null;
				destroyQueue.RemoveAll(d => d.Value.destroyed);
				LoadScene(name);
			}
		}

		/// <summary>Ends the run as the player does on quit: PlayerPrefs are written.</summary>
		public static void Quit() { PlayerPrefs.Save(); }
	}

	public class YieldInstruction { }
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object wait;
		internal float resumeAt;
		internal int lastFrame;
		internal bool done;
	}
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public class AsyncOperation : YieldInstruction
	{
		/// <summary>
		/// Always true, even before an additive scene requested with it is built at the end of the
		/// frame; in Unity isDone stays false until loading finishes.
		/// </summary>
		public bool isDone { get { return true; } }
	}
}
