// Stands in for UnityEngine.Types: a type looked up by name in a loaded assembly.
using System;
using System.Reflection;

namespace UnityEngine
{
	public static class Types
	{
		public static Type GetType(string typeName, string assemblyName)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
				if (a.GetName().Name == assemblyName) return a.GetType(typeName);
			try { return Assembly.Load(assemblyName).GetType(typeName); }
			catch (Exception) { return null; }
		}
	}
}
