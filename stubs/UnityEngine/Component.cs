// Stands in for UnityEngine.Component: the part of a GameObject, and the life-cycle messages found by reflection.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Component : Object
	{
		internal static readonly List<Component> s_Live = new List<Component>();
		static readonly Dictionary<Type, Dictionary<string, MethodInfo>> s_Methods = new Dictionary<Type, Dictionary<string, MethodInfo>>();
		internal GameObject go;
		internal bool awoken, enabledCalled, started;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		/// <summary>
		/// Any string compares here; Unity reports an error for a tag that is not defined.
		/// </summary>
		public bool CompareTag(string tag) { return go.tag == tag; }

		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public Component GetComponent(string type) { return go.GetComponent(type); }
		public Component[] GetComponents(Type type) { return go.GetComponents(type); }
		public T[] GetComponents<T>() { return go.GetComponents<T>(); }
		public Component GetComponentInChildren(Type type) { return go.GetComponentInChildren(type); }
		public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) { return go.GetComponentsInChildren(type, includeInactive); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return go.GetComponentsInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(false); }
		public Component GetComponentInParent(Type type) { return go.GetComponentInParent(type); }
		public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }

		public AudioSource audio { get { return go.audio; } }
		public Animation animation { get { return go.animation; } }
		public Camera camera { get { return go.camera; } }
		public Renderer renderer { get { return go.renderer; } }
		public Collider collider { get { return go.collider; } }

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { go.SendMessage(methodName, value, options); }
		public void SendMessage(string methodName, SendMessageOptions options) { go.SendMessage(methodName, options); }
		public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { go.BroadcastMessage(methodName, parameter, options); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { go.BroadcastMessage(methodName, options); }
		public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { go.SendMessageUpwards(methodName, value, options); }
		public void SendMessageUpwards(string methodName, SendMessageOptions options) { go.SendMessageUpwards(methodName, options); }

		internal virtual bool On { get { return true; } }

		// Awake once, then OnEnable, when the object is (or becomes) active; deferred inside GameObject.Defer().
		internal void Wake()
		{
			if (destroyed || go.asset || !go.activeInHierarchy) return;
			if (GameObject.s_DeferDepth > 0) { GameObject.s_Deferred.Add(this); return; }
			if (!awoken) { awoken = true; Send("Awake"); }
			if (!enabledCalled && On && !destroyed && go.activeInHierarchy) { enabledCalled = true; Send("OnEnable"); }
		}

		internal void Sleep(bool deactivated)
		{
			if (enabledCalled) { enabledCalled = false; Send("OnDisable"); }
			MonoBehaviour b = this as MonoBehaviour;
			if (deactivated && b != null) b.StopAllCoroutines();
		}

		internal void Kill()
		{
			if (destroyed) return;
			Sleep(true);
			if (awoken) Send("OnDestroy");
			go.comps.Remove(this);
			destroyed = true;
			MonoBehaviour b = this as MonoBehaviour;
			if (b != null) b.CancelInvoke();
		}

		// The method of that name declared by the script (any access level), preferring one with 1 parameter when
		// an argument is given, else one with none.
		internal static MethodInfo Method(Type type, string name, bool withArg)
		{
			Dictionary<string, MethodInfo> cache;
			if (!s_Methods.TryGetValue(type, out cache)) s_Methods[type] = cache = new Dictionary<string, MethodInfo>();
			string key = withArg ? name + "/1" : name;
			MethodInfo found;
			if (cache.TryGetValue(key, out found)) return found;
			for (int pass = 0; pass < 2 && found == null; pass++)
				for (Type t = type; found == null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length == (withArg ^ pass == 1 ? 1 : 0)) { found = m; break; }
			return cache[key] = found;
		}

		internal object Send(string name, object arg = null, bool withArg = false)
		{
			MethodInfo m = Method(GetType(), name, withArg);
			return m == null ? null : Call(m, arg);
		}

		internal object Call(MethodInfo m, object arg)
		{
			ParameterInfo[] ps = m.GetParameters();
			Type pt = ps.Length == 1 ? ps[0].ParameterType : null;
			try { return m.Invoke(this, pt == null ? null : new[] { arg ?? (pt.IsValueType ? Activator.CreateInstance(pt) : null) }); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
			catch (ArgumentException e) { Debug.LogException(e); }
			return null;
		}
	}
}
