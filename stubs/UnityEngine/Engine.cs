// A plain stand-in for the Unity engine (not Unity's code): the frame loop that the start program
// runs, with Awake/Start/Update/LateUpdate/OnGUI, Invoke, coroutines, messages, Instantiate,
// Destroy at the frame's end and level loading through the start program's builders.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameTime = 1f / 60f;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<KeyValuePair<Object, double>> doomed = new List<KeyValuePair<Object, double>>();
		internal static List<Invoked> invokes = new List<Invoked>();
		internal static List<Coroutine> routines = new List<Coroutine>();
		internal static double time, unscaledTime;
		internal static bool loading;
		static int pendingLevel = -1;
		/// <summary>The start program's builder for each level.</summary>
		public static Action[] levels = new Action[0];
		public static bool quit;

		internal class Invoked { public MonoBehaviour owner; public string method; public double due; }

		/// <summary>Clears every object, timer and setting, as a fresh start of the program.</summary>
		public static void Reset()
		{
			objects.Clear(); doomed.Clear(); invokes.Clear(); routines.Clear();
			time = unscaledTime = 0; Time.frameCount = 0; Time.timeScale = 1f; Time.deltaTime = 0;
			pendingLevel = -1; quit = false; loading = false;
			Physics.gravity = new Vector3(0, -9.81f, 0); Physics.Clear();
			Input.Clear();
		}

		public static IEnumerable<GameObject> Live { get { return objects.Where(g => g.activeInHierarchy).ToList(); } }

		internal static void LoadLevel(int level) { pendingLevel = level; }

		/// <summary>Builds a level now: every root object not kept goes, the builder makes the new ones, then they wake.</summary>
		public static void Build(int level)
		{
			foreach (GameObject g in objects.Where(g => g.transform.parent == null && !g.kept).ToList()) Kill(g);
			loading = true;
			levels[level]();
			loading = false;
			foreach (GameObject g in objects.ToList()) Wake(g);
		}

		/// <summary>One frame; the start program's input (a click, a press) is handled after the Starts, before the Updates.</summary>
		public static void Frame(Action input = null)
		{
			Time.frameCount++;
			Time.deltaTime = FrameTime * Time.timeScale;
			time += Time.deltaTime;
			unscaledTime += FrameTime;
			Physics.Step();
			List<Behaviour> all = Behaviours();
			foreach (Behaviour b in all)
				if (!b.started && Runs(b)) { b.started = true; Call(b, "Start", null); }
			if (input != null) input();
			foreach (Behaviour b in all) if (b.started && Runs(b)) Call(b, "Update", null);
			foreach (Invoked c in invokes.Where(c => c.due <= time).ToList())
			{
				invokes.Remove(c);
				if (c.owner) Call(c.owner, c.method, null);
			}
			foreach (Coroutine c in routines.ToList())
			{
				if (!c.owner || !c.owner.gameObject.activeInHierarchy) c.done = true;
				if (!c.done && c.frame < Time.frameCount && Ready(c)) Step(c);
			}
			routines.RemoveAll(c => c.done);
			foreach (Behaviour b in all) if (b.started && Runs(b)) Call(b, "LateUpdate", null);
			foreach (Behaviour b in all) if (b.started && Runs(b)) Call(b, "OnGUI", null);
			GUI.click = null;
			foreach (var d in doomed.Where(d => d.Value <= time).ToList())
			{
				doomed.Remove(d);
				if (d.Key is GameObject) Kill((GameObject)d.Key);
				else if (d.Key) { Component c = (Component)d.Key; c.destroyed = true; c.go.components.Remove(c); }
			}
			if (pendingLevel >= 0) { int l = pendingLevel; pendingLevel = -1; Build(l); }
		}

		static bool Runs(Behaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }
		static List<Behaviour> Behaviours() { return Live.SelectMany(g => g.components.OfType<Behaviour>()).ToList(); }

		static void Kill(GameObject g)
		{
			foreach (GameObject x in g.Tree().ToList())
			{
				x.destroyed = true;
				foreach (Component c in x.components) c.destroyed = true;
				objects.Remove(x);
			}
			if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
		}

		/// <summary>Awake for each component of an active object that has not had it yet.</summary>
		internal static void Wake(GameObject g)
		{
			if (loading || !g.activeInHierarchy || g.destroyed) return;
			foreach (GameObject x in g.Tree().Where(x => x.activeInHierarchy).ToList())
				foreach (Behaviour b in x.components.OfType<Behaviour>().Where(b => !b.awoken).ToList())
				{
					b.awoken = true;
					Call(b, "Awake", null);
				}
		}

		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		internal static MethodInfo Method(Type t, string name)
		{
			string key = t.FullName + "." + name;
			MethodInfo m;
			if (!methods.TryGetValue(key, out m))
			{
				for (Type s = t; s != null && m == null; s = s.BaseType)
					m = s.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
				methods[key] = m;
			}
			return m;
		}

		/// <summary>Calls the named method with the argument, if it takes one; an IEnumerator result runs as a coroutine.</summary>
		static bool Call(Component c, string name, object arg)
		{
			MethodInfo m = Method(c.GetType(), name);
			if (m == null) return false;
			try
			{
				object r = m.Invoke(c, m.GetParameters().Length == 1 ? new[] { arg } : null);
				if (r is IEnumerator) Start((MonoBehaviour)c, (IEnumerator)r, name);
			}
			catch (TargetInvocationException e) { Fault(e.InnerException); }
			return true;
		}

		/// <summary>A message reaches the scripts (MonoBehaviours) of the active objects among the targets.</summary>
		internal static void Send(IList<GameObject> targets, string name, object arg, SendMessageOptions o)
		{
			bool heard = false;
			foreach (GameObject g in targets)
				if (g.activeInHierarchy)
					foreach (MonoBehaviour c in g.components.OfType<MonoBehaviour>().ToList())
						if (!c.destroyed) heard |= Call(c, name, arg);
			if (!heard && o == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		/// <summary>As in Unity, a script's exception is logged and the frame goes on.</summary>
		static void Fault(Exception e) { Debug.LogError(e.GetType().Name + ": " + e.Message + " " + e.StackTrace.Split('\n')[0].Trim()); }

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string method)
		{
			Coroutine c = new Coroutine { owner = owner, routine = routine, method = method };
			routines.Add(c);
			Step(c);
			return c;
		}

		static bool Ready(Coroutine c)
		{
			if (c.wait is WaitForSeconds) return time >= ((WaitForSeconds)c.wait).until;
			if (c.wait is Coroutine) return ((Coroutine)c.wait).done;
			return true;
		}

		static void Step(Coroutine c)
		{
			c.frame = Time.frameCount;
			try { if (!c.routine.MoveNext()) { c.done = true; return; } }
			catch (Exception e) { Fault(e); c.done = true; return; }
			c.wait = c.routine.Current;
			if (c.wait is WaitForSeconds) ((WaitForSeconds)c.wait).until = time + ((WaitForSeconds)c.wait).seconds;
		}

		/// <summary>
		/// Instantiate: copies the GameObject of the original with its children and components, public
		/// fields copied, private ones at their initial values, and references into the original
		/// pointed at the matching parts of the copy.
		/// </summary>
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject src = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			bool was = loading;
			loading = true;
			GameObject copy = Copy(src, map);
			foreach (Component c in map.Values.OfType<Component>()) Remap(c, map);
			copy.name = src.name + "(Clone)";
			copy.transform.localPosition = position ?? src.transform.position;
			copy.transform.localRotation = rotation ?? src.transform.rotation;
			loading = was;
			Wake(copy);
			return map[original];
		}

		static GameObject Copy(GameObject src, Dictionary<Object, Object> map)
		{
			GameObject g = new GameObject(src.name) { tag = src.tag, layer = src.layer };
			g.SetActive(src.activeSelf);
			map[src] = g;
			map[src.transform] = g.transform;
			Fields(src.transform, g.transform);
			foreach (Component c in src.components.Where(c => !(c is Transform) && !c.destroyed))
			{
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.go = g;
				g.components.Add(n);
				Fields(c, n);
				map[c] = n;
			}
			foreach (Transform child in src.transform.children)
				Copy(child.gameObject, map).transform.SetParent(g.transform);
			return g;
		}

		static IEnumerable<FieldInfo> Serialized(Type t)
		{
			for (; t != typeof(Component) && t != null; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsNotSerialized && (f.IsPublic || t.Assembly == typeof(Engine).Assembly)) yield return f;
		}

		static void Fields(Component from, Component to)
		{
			foreach (FieldInfo f in Serialized(from.GetType()))
			{
				object v = f.GetValue(from);
				f.SetValue(to, v is Array ? ((Array)v).Clone() : v);
			}
		}

		static void Remap(Component c, Dictionary<Object, Object> map)
		{
			foreach (FieldInfo f in Serialized(c.GetType()))
			{
				object v = f.GetValue(c);
				Object o = v as Object;
				if (o != null && map.ContainsKey(o)) f.SetValue(c, map[o]);
				Array a = v as Array;
				if (a != null)
					for (int i = 0; i < a.Length; i++)
					{
						Object e = a.GetValue(i) as Object;
						if (!ReferenceEquals(e, null) && map.ContainsKey(e)) a.SetValue(map[e], i);
					}
			}
		}
	}

	public class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string method;
		internal object wait;
		internal int frame;
		internal bool done;
	}
}
