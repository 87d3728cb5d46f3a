// Stands in for UnityEngine.Resources: Load returns what the host registered under the path.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<string, Object> s_Assets = new Dictionary<string, Object>();

		// Stand-in extra: what Load(path) returns.
		public static void Register(string path, Object asset) { s_Assets[path] = asset; }

		// Stand-in extra: GameObjects made inside this scope are assets (prefabs): no life cycle, not found, kept on loads.
		public static IDisposable BuildingAssets()
		{
			GameObject.s_AssetDepth++;
			return new Scope(() => GameObject.s_AssetDepth--);
		}

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

		public static Object Load(string path, Type type)
		{
			Object o;
			if (!s_Assets.TryGetValue(path, out o) || o == null) return null;
			if (type.IsInstanceOfType(o)) return o;
			GameObject g = o as GameObject;
			return g != null && typeof(Component).IsAssignableFrom(type) ? g.GetComponent(type) : null;
		}

		public static void UnloadAsset(Object assetToUnload) { }
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }

		internal static void Reset() { s_Assets.Clear(); }
	}
}
