// Stands in for UnityEngine.Object and ScriptableObject: names, ids, Instantiate (a copy of a tree with its
// serialized fields), Destroy at the end of the frame, and a destroyed object comparing equal to null.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;

namespace UnityEngine
{
	public class Object
	{
		static int s_LastId;
		int m_Id = ++s_LastId;
		string m_Name = "";
		internal bool destroyed;

		public string name
		{
			get { Component c = this as Component; return c != null && (object)c.go != null ? c.go.name : m_Name; }
			set { Component c = this as Component; if (c != null && (object)c.go != null) c.go.name = value; else m_Name = value; }
		}

		public int GetInstanceID() { return m_Id; }
		public override int GetHashCode() { return m_Id; }
		public override bool Equals(object o) { return (o == null || o is Object) && this == (Object)o; }
		public override string ToString() { return destroyed ? "null" : name + " (" + GetType().FullName + ")"; }

		static bool Dead(Object o) { return (object)o == null || o.destroyed; }
		public static bool operator ==(Object a, Object b) { return Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !Dead(o); }

		public static Object Instantiate(Object original) { return Clone(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clone(original, position, rotation); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original, null, null); }

		static Object Clone(Object o, Vector3? pos, Quaternion? rot)
		{
			if (Dead(o)) throw new ArgumentException("The Object you want to instantiate is null.");
			Component comp = o as Component;
			GameObject go = comp != null ? comp.go : o as GameObject;
			if (go == null)
			{
				// Shallow copy: reference-type fields such as lists and arrays stay shared with
				// the original, and unserialized fields are copied too, unlike Unity's
				// Instantiate, which gives the clone its own copies of serialized fields only.
				Object c = (Object)o.MemberwiseClone();
				c.m_Id = ++s_LastId;
				c.m_Name = o.m_Name + "(Clone)";
				return c;
			}
			var map = new Dictionary<Object, Object>();
			using (GameObject.Defer())
			{
				GameObject root = CopyTree(go, null, map);
				root.name = go.name + "(Clone)";
				if (pos != null) root.transform.position = pos.Value;
				if (rot != null) root.transform.rotation = rot.Value;
				foreach (var kv in map)
					if (kv.Key is Component && !(kv.Key is Transform)) CopyFields(kv.Key, kv.Value, typeof(Component), map);
			}
			return map[o];
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			var g = new GameObject(src.name) { tag = src.tag, layer = src.layer };
			g.SetActive(src.activeSelf);
			map[src] = g;
			Transform t = g.transform, s = src.transform;
			map[s] = t;
			t.SetParent(parent, false);
			t.localPosition = s.localPosition;
			t.localRotation = s.localRotation;
			t.localScale = s.localScale;
			foreach (Component c in src.comps.ToArray())
				if (!(c is Transform)) map[c] = g.AddComponent(c.GetType());
			foreach (Transform child in s) CopyTree(child.gameObject, t, map);
			return g;
		}

		static void CopyFields(object src, object dst, Type stop, Dictionary<Object, Object> map)
		{
			for (Type t = src.GetType(); t != null && t != stop; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsNotSerialized && !f.IsInitOnly && Serialized(f.FieldType))
						f.SetValue(dst, CopyValue(f.GetValue(src), map));
		}

		static bool Serialized(Type t)
		{
			if (t.IsArray) return t.GetArrayRank() == 1 && Serialized(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serialized(t.GetGenericArguments()[0]);
			return t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
				|| t.IsSerializable && !typeof(Delegate).IsAssignableFrom(t) && !(t.Namespace ?? "").StartsWith("System");
		}

		static object CopyValue(object v, Dictionary<Object, Object> map)
		{
			// A null list, array or serializable-class field stays null in the copy here; Unity's
			// serializer has no null for these and gives the clone an empty or new one.
			if (v == null) return null;
			Object o = v as Object;
			if ((object)o != null) { Object r; return map.TryGetValue(o, out r) ? r : o; }
			Type t = v.GetType();
			Array a = v as Array;
			if (a != null)
			{
				Array n = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) n.SetValue(CopyValue(a.GetValue(i), map), i);
				return n;
			}
			IList list = v as IList;
			if (list != null)
			{
				IList n = (IList)Activator.CreateInstance(t);
				foreach (object e in list) n.Add(CopyValue(e, map));
				return n;
			}
			if (t.IsPrimitive || t.IsEnum || v is string || t.Assembly == typeof(Object).Assembly || !Serialized(t)) return v;
			object c = t.IsValueType ? v : t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(t, true) : FormatterServices.GetUninitializedObject(t);
			CopyFields(v, c, null, map);
			return c;
		}

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { if (!Dead(obj)) PlayerLoop.destroys.Add(new KeyValuePair<Object, double>(obj, Time.s_Time + t)); }

		/// <summary>
		/// A Transform is skipped silently here, where Unity logs an error that destroying the
		/// transform component is not permitted.
		/// </summary>
		public static void DestroyImmediate(Object obj)
		{
			if (Dead(obj)) return;
			if (obj is GameObject) ((GameObject)obj).Kill();
			else if (obj is Component) { if (!(obj is Transform)) ((Component)obj).Kill(); }
			else obj.destroyed = true;
		}

		public static void DontDestroyOnLoad(Object target)
		{
			Component c = target as Component;
			GameObject g = c != null ? c.go : target as GameObject;
			if (g != null) g.keep = true;
		}

		public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }
		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }

		public static Object[] FindObjectsOfType(Type type)
		{
			IEnumerable<Object> all = GameObject.s_All.Where(g => g.Live && g.activeInHierarchy).SelectMany(g => g.comps.Cast<Object>().Prepend(g));
			return all.Where(type.IsInstanceOfType).ToArray();
		}
	}

	public class ScriptableObject : Object
	{
		/// <summary>
		/// Only the constructor runs here; Unity also calls Awake and OnEnable on the new instance.
		/// </summary>
		public static ScriptableObject CreateInstance(Type type) { return (ScriptableObject)Activator.CreateInstance(type, true); }
		public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
	}
}
