// Stand-in for Unity's player loop and scene loader (not a Unity API): keeps the scene's objects,
// sends the messages (Awake, OnEnable, Start, Update, OnDisable, OnDestroy, OnApplicationPause,
// OnApplicationQuit), runs coroutines and Invoke, destroys objects at the end of the frame, and loads
// a scene the way Unity does: every object exists and every serialized reference is filled before
// the first Awake.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class PlayerLoop
	{
		/// <summary>Game time that one frame advances.</summary>
		public static float FrameTime = 0.05f;
		/// <summary>Messages of the exceptions that messages, coroutines and Invoke threw.</summary>
		public static readonly List<string> Exceptions = new List<string>();
		/// <summary>Set by Application.Quit.</summary>
		public static bool QuitRequested;

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Component> loaded = new List<Component>();
		static readonly HashSet<Component> filled = new HashSet<Component>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<(MonoBehaviour owner, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
		static readonly List<(Object obj, float at)> doomed = new List<(Object, float)>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static bool loading;

		internal static void Register(GameObject go) { objects.Add(go); }
		internal static void Added(Component c) { if (loading) loaded.Add(c); }

		/// <summary>Every live component in scene order, active or not.</summary>
		public static IEnumerable<Component> Components =>
			objects.ToList().Where(g => !g.destroyed).SelectMany(g => g.components.ToList()).Where(c => !c.destroyed);

		internal static IEnumerable<Object> AllObjects(Type type, bool includeInactive)
		{
			IEnumerable<GameObject> gos = objects.ToList().Where(g => !g.destroyed && (includeInactive || g.activeInHierarchy));
			if (typeof(GameObject).IsAssignableFrom(type)) return gos.Where(type.IsInstanceOfType);
			return gos.SelectMany(g => g.components.ToList()).Where(c => !c.destroyed && type.IsInstanceOfType(c));
		}

		// ---- scene loading ----

		/// <summary>Objects and components created from now on form the scene being loaded: no
		/// message is sent to them until EndLoad.</summary>
		public static void BeginLoad() { loading = true; }

		/// <summary>Fills each still-null serialized reference of the game's loaded components: with the
		/// scene's one component of that type, else with a blank placeholder object named after the field;
		/// arrays and lists start empty and strings as "".</summary>
		public static void FillReferences()
		{
			for (int i = 0; i < loaded.Count; i++)
			{
				Component c = loaded[i];
				if (c.destroyed || c.GetType().Assembly == typeof(Object).Assembly || !filled.Add(c)) continue;
				Fill(c, c, 0);
			}
		}

		static void Fill(object target, Component owner, int depth)
		{
			foreach (FieldInfo f in Object.SerializedFields(target.GetType()))
			{
				object v = f.GetValue(target);
				if (v != null && !(v is Object o && o == null)) continue;
				object n = Placeholder(f.FieldType, f.Name, owner, depth);
				if (n != null) f.SetValue(target, n);
			}
		}

		/// <summary>A blank placeholder of that type, as FillReferences makes one for a field.</summary>
		public static object Placeholder(Type t, string name, Component owner) => Placeholder(t, name, owner, 0);

		// A placeholder object is a child of the component that names it, as the widgets a prefab's
		// script names are its children: a clone of the prefab gets its own copies.
		static object Placeholder(Type t, string name, Component owner, int depth)
		{
			if (t == typeof(string)) return "";
			if (t.IsArray) return Array.CreateInstance(t.GetElementType(), 0);
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(t);
			if (t == typeof(GameObject)) return Blank(name, owner);
			if (t == typeof(Transform)) return Blank(name, owner).transform;
			if (typeof(Component).IsAssignableFrom(t))
			{
				var scene = loaded.Where(c => !c.destroyed && !c.gameObject.placeholder && t.IsInstanceOfType(c)).Take(2).ToList();
				if (scene.Count == 1) return scene[0];
				if (t.IsAbstract || depth > 2) return null;
				Component c2 = Blank(name, owner).AddComponent(t);
				if (t.Assembly != typeof(Object).Assembly && filled.Add(c2)) Fill(c2, c2, depth + 1);
				return c2;
			}
			if (typeof(Object).IsAssignableFrom(t))
				return t.IsAbstract || t.GetConstructor(Type.EmptyTypes) == null ? null : Activator.CreateInstance(t);
			if (depth < 3 && t.IsClass && !t.IsAbstract && t.IsDefined(typeof(SerializableAttribute), false) && t.GetConstructor(Type.EmptyTypes) != null)
			{
				object n = Activator.CreateInstance(t);
				Fill(n, owner, depth + 1);
				return n;
			}
			return null;
		}

		static GameObject Blank(string name, Component owner)
		{
			var go = new GameObject(name) { placeholder = true };
			go.transform.SetParent(owner.transform, false);
			return go;
		}

		/// <summary>Ends the load: Awake and OnEnable of each loaded component, in the order they were
		/// added, where its object is active.</summary>
		public static void EndLoad()
		{
			FillReferences();
			loading = false;
			var list = loaded.ToList();
			loaded.Clear();
			foreach (Component c in list)
				if (!c.destroyed && c.gameObject.activeInHierarchy) BecameActive(c);
			FlushDestroyed();
		}

		/// <summary>Destroys every object and forgets coroutines, invokes, time and PlayerPrefs' cache.</summary>
		public static void Unload()
		{
			foreach (GameObject g in objects)
			{
				g.destroyed = true;
				foreach (Component c in g.components) c.destroyed = true;
			}
			objects.Clear(); loaded.Clear(); filled.Clear(); coroutines.Clear(); invokes.Clear(); doomed.Clear();
			Exceptions.Clear();
			QuitRequested = false;
			loading = false;
			Time.Reset();
			PlayerPrefs.Forget();
		}

		// ---- messages ----

		internal static void BecameActive(Component c)
		{
			if (loading) return;
			if (!c.awoken)
			{
				c.awoken = true;
				Send(c, "Awake");
			}
			if (c is Behaviour b && b.enabledField && !b.enableSent && !c.destroyed && c.gameObject.activeInHierarchy)
			{
				b.enableSent = true;
				Send(c, "OnEnable");
			}
		}

		static void BecameInactive(Component c)
		{
			if (c is Behaviour b && b.enableSent)
			{
				b.enableSent = false;
				Send(c, "OnDisable");
			}
			if (c is MonoBehaviour m) StopCoroutines(m, null);
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (loading || !b.awoken || b.gameObject == null || !b.gameObject.activeInHierarchy) return;
			if (b.enabledField && !b.enableSent) { b.enableSent = true; Send(b, "OnEnable"); }
			else if (!b.enabledField && b.enableSent) { b.enableSent = false; Send(b, "OnDisable"); }
		}

		internal static void HierarchyChanged(IEnumerable<GameObject> subtree, List<GameObject> activeBefore)
		{
			foreach (GameObject g in subtree.ToList())
			{
				bool was = activeBefore.Contains(g), now = g.activeInHierarchy;
				if (was == now) continue;
				foreach (Component c in g.components.ToList())
				{
					if (c.destroyed) continue;
					if (now) BecameActive(c); else BecameInactive(c);
				}
			}
		}

		/// <summary>Calls a message method (any visibility) if the component's class has one; an
		/// IEnumerator result runs as a coroutine. Exceptions are logged, as Unity does.</summary>
		public static object Send(Component c, string message, params object[] args)
		{
			MethodInfo m = Find(c.GetType(), message, args.Length);
			if (m == null) return null;
			try
			{
				object r = m.Invoke(c, args);
				if (r is IEnumerator e && c is MonoBehaviour mb) StartCoroutine(mb, e);
				return r;
			}
			catch (TargetInvocationException e) { LogException(e.InnerException); }
			return null;
		}

		internal static MethodInfo Find(Type type, string name, int argCount)
		{
			if (methods.TryGetValue((type, name + argCount), out MethodInfo found)) return found;
			MethodInfo m = null;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == argCount);
			return methods[(type, name + argCount)] = m;
		}

		public static void LogException(Exception e)
		{
			Exceptions.Add(e.GetType().Name + ": " + e.Message);
			Debug.LogException(e);
		}

		// ---- the frame ----

		/// <summary>Runs one frame: Start of new components, Update, coroutines, Invoke, end of frame.</summary>
		public static void Frame()
		{
			Time.Advance(FrameTime);
			var live = objects.ToList().Where(g => !g.destroyed && g.activeInHierarchy)
				.SelectMany(g => g.components.ToList()).OfType<MonoBehaviour>().ToList();
			foreach (MonoBehaviour b in live)
				if (!b.started && b.awoken && b.enableSent && !b.destroyed && b.gameObject.activeInHierarchy)
				{
					b.started = true;
					Send(b, "Start");
				}
			foreach (MonoBehaviour b in live)
				if (b.started && b.enableSent && !b.destroyed && b.gameObject.activeInHierarchy)
					Send(b, "Update");
			RunCoroutines(false);
			RunInvokes();
			RunCoroutines(true);
			FlushDestroyed();
		}

		/// <summary>Runs frames for that much game time.</summary>
		public static void Run(float seconds)
		{
			int frames = Math.Max(1, (int)Math.Round(seconds / FrameTime));
			for (int i = 0; i < frames && !QuitRequested; i++) Frame();
		}

		public static void ApplicationPause(bool paused)
		{
			foreach (Component c in Components.ToList())
				if (c is MonoBehaviour && c.awoken && !c.destroyed && c.gameObject.activeInHierarchy) Send(c, "OnApplicationPause", paused);
		}

		public static void ApplicationQuit()
		{
			foreach (Component c in Components.ToList())
				if (c is MonoBehaviour && c.awoken && !c.destroyed) Send(c, "OnApplicationQuit");
			PlayerPrefs.Save();
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine == null) return null;
			if (owner == null || !owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner?.name + "' is inactive!");
				return null;
			}
			var co = new Coroutine { routine = routine, owner = owner };
			coroutines.Add(co);
			Step(co);
			return co;
		}

		static void Step(Coroutine co)
		{
			co.steppedFrame = Time.frameCount;
			co.waitFor = null;
			try
			{
				if (!co.routine.MoveNext()) { Finish(co); return; }
			}
			catch (Exception e) { LogException(e); Finish(co); return; }
			object y = co.routine.Current;
			if (y is IEnumerator nested) y = StartCoroutine(co.owner, nested);
			if (y is WaitForSeconds w) co.resumeAt = Time.time + w.seconds;
			co.waitFor = y;
		}

		static void Finish(Coroutine co)
		{
			co.done = true;
			coroutines.Remove(co);
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine co in coroutines.ToList())
			{
				if (co.done) continue;
				if (co.owner == null || !co.owner.gameObject.activeInHierarchy) { Finish(co); continue; }
				object y = co.waitFor;
				bool ready;
				if (y is WaitForEndOfFrame) ready = endOfFrame;
				else if (endOfFrame || co.steppedFrame >= Time.frameCount) ready = false;
				else if (y is WaitForSeconds) ready = Time.time >= co.resumeAt;
				else if (y is Coroutine inner) ready = inner.done;
				else if (y is WWW www) ready = www.Ended();
				else ready = true;
				if (ready) Step(co);
			}
		}

		internal static void StopCoroutines(MonoBehaviour owner, object which)
		{
			foreach (Coroutine co in coroutines.ToList())
				if (co.owner == owner && (which == null || which == co || which == co.routine)) Finish(co);
		}

		// ---- Invoke ----

		internal static void Invoke(MonoBehaviour owner, string method, float time) { invokes.Add((owner, method, Time.time + time)); }
		internal static void CancelInvoke(MonoBehaviour owner, string method) { invokes.RemoveAll(i => i.owner == owner && (method == null || i.method == method)); }

		static void RunInvokes()
		{
			foreach (var i in invokes.Where(i => i.at <= Time.time).ToList())
			{
				invokes.Remove(i);
				if (i.owner == null) continue;
				if (Find(i.owner.GetType(), i.method, 0) == null)
					Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called.");
				else Send(i.owner, i.method);
			}
		}

		// ---- Destroy ----

		internal static void ScheduleDestroy(Object obj, float delay) { doomed.Add((obj, Time.time + delay)); }

		/// <summary>Destroys what Destroy asked for, once its time has come (called at the end of each
		/// frame, and by the start after each command).</summary>
		public static void FlushDestroyed()
		{
			foreach (var d in doomed.Where(d => d.at <= Time.time).ToList())
			{
				doomed.Remove(d);
				DestroyNow(d.obj);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject go)
			{
				foreach (GameObject g in go.Subtree().Reverse().ToList())
				{
					foreach (Component c in g.components.ToList()) Kill(c);
					g.destroyed = true;
					objects.Remove(g);
				}
				go.transform.SetParentQuiet(null);
			}
			else if (obj is Component c)
			{
				Kill(c);
				c.gameObject.components.Remove(c);
			}
			else obj.destroyed = true;
		}

		static void Kill(Component c)
		{
			if (c.destroyed) return;
			if (c.gameObject.activeInHierarchy) BecameInactive(c);
			if (c.awoken) Send(c, "OnDestroy");
			c.destroyed = true;
			if (c is MonoBehaviour m) { StopCoroutines(m, null); CancelInvoke(m, null); }
		}
	}
}
