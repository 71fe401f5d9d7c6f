// A plain stand-in for the Unity engine (not Unity's code): objects, components and behaviours,
// written from what the game's scripts call. Engine.cs runs them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		[NonSerialized] internal bool destroyed;
		string ownName = "";
		public virtual string name { get { return ownName; } set { ownName = value; } }

		static bool Alive(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static implicit operator bool(Object o) { return Alive(o); }
		public static bool operator ==(Object a, Object b)
		{
			if (!Alive(a) || !Alive(b)) return !Alive(a) && !Alive(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		/// <summary>
		/// Only the very same reference counts as equal here, unlike Unity, whose Equals also
		/// treats a destroyed object as equal to null.
		/// </summary>
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }
		/// <summary>
		/// Only the name is returned here, unlike Unity, which adds the type name in brackets after
		/// it.
		/// </summary>
		public override string ToString() { return name; }

		public static Object Instantiate(Object original) { return Engine.Clone(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Engine.Clone(original, position, rotation); }
		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { if (obj) Engine.doomed.Add(new KeyValuePair<Object, double>(obj, Engine.time + t)); }
		public static void DestroyObject(Object obj) { Destroy(obj, 0f); }
		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? ((Component)obj).gameObject;
			go.transform.root.gameObject.kept = true;
		}
	}

	public class Component : Object
	{
		[NonSerialized] internal GameObject go;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return go.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return go.GetComponentsInChildren<T>(); }
		public void SendMessage(string m) { go.SendMessage(m); }
		public void SendMessage(string m, SendMessageOptions o) { go.SendMessage(m, o); }
		public void SendMessage(string m, object arg, SendMessageOptions o) { go.SendMessage(m, arg, o); }
		public void SendMessageUpwards(string m, object arg, SendMessageOptions o) { go.SendMessageUpwards(m, arg, o); }
		public void BroadcastMessage(string m, SendMessageOptions o) { go.BroadcastMessage(m, o); }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Light light { get { return GetComponent<Light>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// This is a plain field, so setting it calls no OnEnable or OnDisable here, unlike Unity,
		/// whose enabled property calls them at once.
		/// </summary>
		public bool enabled = true;
		[NonSerialized] internal bool awoken, started;
	}

	public class MonoBehaviour : Behaviour
	{
		public void Invoke(string method, float time) { Engine.invokes.Add(new Engine.Invoked { owner = this, method = method, due = Engine.time + time }); }
		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.Start(this, routine, null); }
		public Coroutine StartCoroutine(string method)
		{
			MethodInfo m = Engine.Method(GetType(), method);
			return Engine.Start(this, (IEnumerator)m.Invoke(this, null), method);
		}
		public void StopCoroutine(string method)
		{
			foreach (Coroutine c in Engine.routines) if (c.owner == this && c.method == method) c.done = true;
		}
	}
}
