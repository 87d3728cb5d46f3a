// Stands in for UnityEngine.GameObject: components, activation with its life-cycle calls, messages, and Find.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object
	{
		internal static readonly List<GameObject> s_All = new List<GameObject>();
		internal static int s_AssetDepth, s_DeferDepth;
		internal static readonly List<Component> s_Deferred = new List<Component>();

		internal readonly List<Component> comps = new List<Component>();
		internal readonly bool asset;
		internal bool keep;
		bool m_Active = true;
		/// <summary>
		/// Any int is kept here; Unity accepts only layers 0 to 31 and logs an error otherwise.
		/// </summary>
		public int layer;
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			asset = s_AssetDepth > 0;
			s_All.Add(this);
			transform = new Transform { go = this };
			comps.Add(transform);
			foreach (Type t in components) AddComponent(t);
		}

		internal bool Live { get { return !destroyed && !asset; } }

		// Awake/OnEnable of components added inside this scope wait until it ends, then run in creation order.
		internal static IDisposable Defer()
		{
			s_DeferDepth++;
			return new Scope(() =>
			{
				if (--s_DeferDepth > 0) return;
				while (s_Deferred.Count > 0)
				{
					Component[] list = s_Deferred.ToArray();
					s_Deferred.Clear();
					foreach (Component c in list) c.Wake();
				}
			});
		}

		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return m_Active; } }
		public bool activeInHierarchy { get { return m_Active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
		public bool CompareTag(string tag) { return this.tag == tag; }

		public void SetActive(bool value)
		{
			if (m_Active == value) return;
			bool was = activeInHierarchy;
			m_Active = value;
			if (was != activeInHierarchy) Propagate(!was);
		}

		internal void Propagate(bool on)
		{
			foreach (Component c in comps.ToArray()) if (on) c.Wake(); else c.Sleep(true);
			foreach (Transform t in transform) if (t.gameObject.m_Active) t.gameObject.Propagate(on);
		}

		internal void Kill()
		{
			if (destroyed) return;
			foreach (Component c in comps.ToArray()) c.Sleep(true);
			foreach (Transform t in transform) t.gameObject.Kill();
			foreach (Component c in comps.ToArray()) if (c != transform) c.Kill();
			transform.Unlink();
			destroyed = transform.destroyed = true;
		}

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.go = this;
			comps.Add(c);
			if (!asset) { Component.s_Live.Add(c); c.Wake(); }
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component GetComponent(Type type) { return comps.Find(type.IsInstanceOfType); }
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(string type) { return comps.Find(c => c.GetType().Name == type); }
		public Component[] GetComponents(Type type) { return comps.Where(type.IsInstanceOfType).ToArray(); }
		public T[] GetComponents<T>() { return comps.OfType<T>().ToArray(); }

		IEnumerable<GameObject> Tree(bool all)
		{
			if (!all && !activeInHierarchy) yield break;
			yield return this;
			foreach (Transform t in transform) foreach (GameObject g in t.gameObject.Tree(all)) yield return g;
		}

		IEnumerable<GameObject> Ancestry()
		{
			for (Transform t = transform; t != null; t = t.parent) yield return t.gameObject;
		}

		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
		{
			return Tree(includeInactive).SelectMany(g => g.comps).Where(type.IsInstanceOfType).ToArray();
		}
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return Tree(includeInactive).SelectMany(g => g.comps).OfType<T>().ToArray(); }
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public Component GetComponentInChildren(Type type) { return GetComponentsInChildren(type).FirstOrDefault(); }
		public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }
		public Component GetComponentInParent(Type type)
		{
			return Ancestry().Where(g => g.activeInHierarchy).SelectMany(g => g.comps).FirstOrDefault(type.IsInstanceOfType);
		}
		public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }

		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			Deliver(new[] { this }, methodName, value, options);
		}
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			Deliver(Tree(false), methodName, parameter, options);
		}
		public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }
		public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			Deliver(Ancestry(), methodName, value, options);
		}
		public void SendMessageUpwards(string methodName, SendMessageOptions options) { SendMessageUpwards(methodName, null, options); }

		static void Deliver(IEnumerable<GameObject> targets, string name, object value, SendMessageOptions options)
		{
			bool found = false;
			foreach (GameObject g in targets.ToArray())
				if (g.Live && g.activeInHierarchy)
					foreach (MonoBehaviour b in g.comps.OfType<MonoBehaviour>().ToArray())
						found |= b.Message(name, value);
			if (!found && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		public static GameObject Find(string name)
		{
			string[] path = name.Split(new[] { '/' }, 2);
			bool rooted = name.StartsWith("/");
			if (rooted) path = name.Substring(1).Split(new[] { '/' }, 2);
			foreach (GameObject g in s_All)
			{
				if (!g.Live || g.name != path[0] || rooted && g.transform.parent != null) continue;
				Transform t = path.Length > 1 ? g.transform.Find(path[1]) : g.transform;
				if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
			}
			return null;
		}

		public static GameObject FindWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
		public static GameObject FindGameObjectWithTag(string tag) { return FindWithTag(tag); }
		/// <summary>
		/// A tag that is not defined simply matches nothing in this stub, giving an empty array,
		/// and null from FindWithTag; Unity throws for an undefined tag.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return s_All.Where(g => g.Live && g.tag == tag && g.activeInHierarchy).ToArray();
		}
	}

	sealed class Scope : IDisposable
	{
		readonly Action m_End;
		public Scope(Action end) { m_End = end; }
		public void Dispose() { m_End(); }
	}
}
