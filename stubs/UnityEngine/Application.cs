// Stands in for UnityEngine.Application: scenes are builders the host registers by name; folders the host sets; the
// device's network is there unless the start has --offline.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
	public enum SystemLanguage { English = 10, Japanese = 22, Unknown = 40 }

	public static class Application
	{
		sealed class Load { public string name; public bool additive; public AsyncOperation op; }
		static readonly List<string> s_Names = new List<string>();
		static readonly List<Action> s_Builders = new List<Action>();
		static readonly List<Load> s_Loads = new List<Load>();
		static readonly string s_Root = Path.Combine(Path.GetTempPath(), "UnityEngine");

		public static string loadedLevelName { get; private set; } = "";
		public static int loadedLevel { get; private set; } = -1;
		public static bool isPlaying { get { return true; } }
		/// <summary>
		/// isEditor is always false and platform always Android here, whatever machine runs the
		/// game, unlike Unity, which reports the one it runs on.
		/// </summary>
		public static bool isEditor { get { return false; } }
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static string persistentDataPath { get; set; } = Path.Combine(s_Root, "persistent");
		public static string streamingAssetsPath { get; set; } = Path.Combine(s_Root, "streaming");
		public static string temporaryCachePath { get; set; } = Path.Combine(s_Root, "cache");
		public static string dataPath { get; set; } = Path.Combine(s_Root, "data");
		public static string version { get; set; } = "1.0";
		public static int targetFrameRate { get; set; } = -1;
		// A start with --offline runs as a device with no network.
		public static NetworkReachability internetReachability { get; set; } = Array.IndexOf(Environment.GetCommandLineArgs(), "--offline") < 0 ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
		public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
		public static bool runInBackground { get; set; }

		// Stand-in extra: the scene "name" is what build creates; it runs with Awake/OnEnable deferred to its end.
		public static void RegisterScene(string name, Action build)
		{
			int i = s_Names.IndexOf(name);
			if (i < 0) { s_Names.Add(name); s_Builders.Add(build); }
			else s_Builders[i] = build;
		}

		/// <summary>
		/// The scene is built at once, within this call, while Unity's LoadLevel finishes the load
		/// only at the start of the next frame.
		/// </summary>
		public static void LoadLevel(string name) { Build(name, false); }
		public static void LoadLevelAdditive(string name) { Build(name, true); }
		public static AsyncOperation LoadLevelAsync(string name) { return Queue(name, false); }
		public static AsyncOperation LoadLevelAdditiveAsync(string name) { return Queue(name, true); }

		static AsyncOperation Queue(string name, bool additive)
		{
			var op = new AsyncOperation { isDone = false, progress = 0f };
			s_Loads.Add(new Load { name = name, additive = additive, op = op });
			return op;
		}

		// At the start of a frame: queued loads whose activation is allowed are built.
		internal static void RunLoads()
		{
			foreach (Load l in s_Loads.ToArray())
			{
				l.op.progress = 0.9f;
				if (!l.op.allowSceneActivation) continue;
				s_Loads.Remove(l);
				Build(l.name, l.additive);
				l.op.progress = 1f;
				l.op.isDone = true;
			}
		}

		static void Build(string name, bool additive)
		{
			int i = s_Names.IndexOf(name);
			if (i < 0) { Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings."); return; }
			if (!additive)
				foreach (GameObject g in GameObject.s_All.ToArray())
					if (g.Live && !g.keep && g.transform.parent == null) g.Kill();
			loadedLevelName = name;
			loadedLevel = i;
			using (GameObject.Defer()) s_Builders[i]();
		}

		internal static void Reset()
		{
			s_Names.Clear();
			s_Builders.Clear();
			s_Loads.Clear();
			loadedLevelName = "";
			loadedLevel = -1;
		}

		/// <summary>
		/// The address is only printed here; Unity opens it in the device's browser.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("[url] " + url); }
		public static void Quit() { PlayerLoop.Quit(); }
	}
}
