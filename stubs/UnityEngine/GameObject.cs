// A plain stand-in for the Unity engine (not Unity's code): the GameObject, its components,
// activation, lookups by name and tag, and messages by method name.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class GameObject : Object
	{
		[NonSerialized] internal List<Component> components = new List<Component>();
		[NonSerialized] internal bool kept;
		public string tag = "Untagged";
		/// <summary>
		/// Any int is kept here, unlike Unity, which allows only layers 0 to 31 and reports an
		/// error for any other value.
		/// </summary>
		public int layer;
		public bool activeSelf { get; private set; }
		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }

		public GameObject(string name)
		{
			this.name = name;
			activeSelf = true;
			transform = new Transform();
			transform.go = this;
			components.Add(transform);
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public void SetActive(bool value) { activeSelf = value; Engine.Wake(this); }
		public void SetActiveRecursively(bool value)
		{
			activeSelf = value;
			foreach (Transform child in transform.children.ToArray()) child.gameObject.SetActiveRecursively(value);
			Engine.Wake(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.go = this;
			components.Add(c);
			Engine.Wake(this);
			return c;
		}
		public T GetComponent<T>() where T : Component { return (T)components.FirstOrDefault(c => c is T && !c.destroyed); }
		public T GetComponentInChildren<T>() where T : Component { return GetComponentsInChildren<T>().FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>() where T : Component
		{
			return Tree().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).Where(c => !c.destroyed).ToArray();
		}
		internal IEnumerable<GameObject> Tree()
		{
			yield return this;
			foreach (Transform child in transform.children.ToArray())
				foreach (GameObject g in child.gameObject.Tree()) yield return g;
		}

		public static GameObject Find(string name)
		{
			if (name.Contains("/"))
			{
				string[] path = name.Split(new[] { '/' }, 2);
				foreach (GameObject root in Engine.objects.Where(g => g.transform.parent == null && g.name == path[0] && g.activeSelf))
				{
					Transform t = root.transform.FindChild(path[1]);
					if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
				}
				return null;
			}
			return Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}
		/// <summary>
		/// An unknown tag just gives null here when no active object carries it, unlike Unity,
		/// which throws for a tag that is not defined in the project.
		/// </summary>
		public static GameObject FindWithTag(string tag) { return Engine.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy); }

		public void SendMessage(string m) { SendMessage(m, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string m, SendMessageOptions o) { SendMessage(m, null, o); }
		public void SendMessage(string m, object arg, SendMessageOptions o) { Engine.Send(new[] { this }, m, arg, o); }
		public void SendMessageUpwards(string m, object arg, SendMessageOptions o)
		{
			List<GameObject> chain = new List<GameObject>();
			for (Transform t = transform; t != null; t = t.parent) chain.Add(t.gameObject);
			Engine.Send(chain, m, arg, o);
		}
		public void BroadcastMessage(string m) { BroadcastMessage(m, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string m, SendMessageOptions o) { BroadcastMessage(m, null, o); }
		public void BroadcastMessage(string m, object arg, SendMessageOptions o) { Engine.Send(Tree().ToList(), m, arg, o); }

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
	}
}
