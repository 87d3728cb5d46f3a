// Stand-in for UnityEngine.AssetBundle, in a format of its own: UTF-8 text, first line "AssetBundle 1",
// then one asset a line, "<kind> <name> [args]" (names without spaces; blank and '#' lines are skipped):
//   clip <name> <seconds>   an AudioClip of that length in seconds (invariant decimal point)
//   text <name> <base64>    a TextAsset holding the decoded bytes
// The first asset listed is mainAsset.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public class AssetBundle : Object
	{
		const string Magic = "AssetBundle 1";
		readonly List<Object> m_Assets = new List<Object>();

		internal static AssetBundle Parse(byte[] data)
		{
			string[] lines = Encoding.UTF8.GetString(data).Replace("\r", "").Split('\n');
			if (lines[0].Trim() != Magic) return null;
			AssetBundle b = new AssetBundle();
			for (int i = 1; i < lines.Length; i++)
			{
				string[] f = lines[i].Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
				if (f.Length < 2 || f[0].StartsWith("#")) continue;
				Object asset = null;
				if (f[0] == "clip" && f.Length > 2) asset = AudioClip.Create(f[1], float.Parse(f[2], CultureInfo.InvariantCulture));
				else if (f[0] == "text") asset = new TextAsset(Convert.FromBase64String(f.Length > 2 ? f[2] : ""));
				if (asset == null) continue;
				asset.name = f[1];
				b.m_Assets.Add(asset);
			}
			return b;
		}

		public Object mainAsset { get { return m_Assets.Count > 0 ? m_Assets[0] : null; } }

		public bool Contains(string name) { return Load(name) != null; }

		public Object Load(string name) { return Load(name, typeof(Object)); }

		public Object Load(string name, Type type)
		{
			return m_Assets.Find(a => a.name == name && type.IsInstanceOfType(a));
		}

		public AssetBundleRequest LoadAsync(string name, Type type) { return new AssetBundleRequest(Load(name, type)); }

		public void Unload(bool unloadAllLoadedObjects) { m_Assets.Clear(); }

		public static AssetBundleCreateRequest CreateFromMemory(byte[] binary) { return new AssetBundleCreateRequest(Parse(binary)); }

		public static AssetBundle CreateFromFile(string path) { return File.Exists(path) ? Parse(File.ReadAllBytes(path)) : null; }
	}

	public class AssetBundleCreateRequest : AsyncOperation
	{
		public AssetBundle assetBundle { get; private set; }
		internal AssetBundleCreateRequest(AssetBundle b) { assetBundle = b; }
	}

	public class AssetBundleRequest : AsyncOperation
	{
		public Object asset { get; private set; }
		internal AssetBundleRequest(Object a) { asset = a; }
	}

	public class TextAsset : Object
	{
		public byte[] bytes { get; private set; }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }

		public TextAsset(byte[] bytes) { this.bytes = bytes; }
		public TextAsset(string text) : this(Encoding.UTF8.GetBytes(text)) { }

		public override string ToString() { return text; }
	}
}
