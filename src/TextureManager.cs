using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Counts the users of each material; when the last one lets go, unused textures are unloaded.
/// </summary>
public static class TextureManager
{
	static Dictionary<Material, int> sCounts = new Dictionary<Material, int>();

	public static void Retains(Material[] materials)
	{
		foreach (Material material in materials)
		{
			int count;
			sCounts.TryGetValue(material, out count);
			sCounts[material] = count + 1;
		}
	}

	public static void Releases(Material[] materials)
	{
		bool unload = false;
		foreach (Material material in materials)
		{
			int count;
			if (!sCounts.TryGetValue(material, out count))
				continue;
			if (count > 1)
			{
				sCounts[material] = count - 1;
				continue;
			}
			sCounts.Remove(material);
			unload = true;
		}
		if (unload)
			Resources.UnloadUnusedAssets();
	}
}
