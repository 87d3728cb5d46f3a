// Stand-in only (no Unity counterpart): the frame loop the host and tests drive, one fixed 1/30 s step at a time.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class PlayerLoop
	{
		internal static readonly List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
		internal static int s_Tick;

		public static bool HasQuit { get; private set; }

		// One frame: scene loads, coroutines and Invoke timers, Start for new scripts, Update, LateUpdate,
		// WaitForEndOfFrame, then the destroys that are due.
		public static void Step()
		{
			// What the collector found unreachable is finalized before the frame, as a frame's real time allows in Unity.
			System.GC.WaitForPendingFinalizers();
			Time.frameCount++;
			Time.s_Time += Time.deltaTime;
			Time.s_Real += Time.Step;
			Application.RunLoads();
			s_Tick++;
			Coroutine.Resume(false);
			MonoBehaviour.RunTimers();
			for (int i = 0; i < Component.s_Live.Count; i++)
			{
				Component c = Component.s_Live[i];
				if (c.started || !c.enabledCalled || c.destroyed) continue;
				c.started = true;
				var routine = c.Send("Start") as System.Collections.IEnumerator;
				if (routine != null && c is MonoBehaviour) ((MonoBehaviour)c).StartCoroutine(routine);
			}
			Send("Update");
			Send("LateUpdate");
			s_Tick++;
			Coroutine.Resume(true);
			System.Predicate<KeyValuePair<Object, double>> isDue = d => d.Value <= Time.s_Time + 1e-6;
			var due = destroys.FindAll(isDue);
			destroys.RemoveAll(isDue);
			foreach (var d in due) Object.DestroyImmediate(d.Key);
			Component.s_Live.RemoveAll(c => c.destroyed);
			GameObject.s_All.RemoveAll(g => g.destroyed);
		}

		static void Send(string message)
		{
			foreach (Component c in Component.s_Live.ToArray())
				if (c.started && c.enabledCalled && !c.destroyed) c.Send(message);
		}

		// Runs frames for that much game time.
		public static void Run(float seconds)
		{
			for (int n = (int)System.Math.Ceiling(seconds / Time.Step - 1e-4); n > 0; n--) Step();
		}

		// OnApplicationQuit to every awoken script, then PlayerPrefs are saved; once until Reset.
		public static void Quit()
		{
			if (HasQuit) return;
			HasQuit = true;
			foreach (Component c in Component.s_Live.ToArray())
				if (c.awoken && !c.destroyed) c.Send("OnApplicationQuit");
			PlayerPrefs.Save();
		}

		// Everything destroyed (scene and assets), scenes and resources unregistered, time back to 0, prefs emptied.
		public static void Reset()
		{
			foreach (GameObject g in GameObject.s_All.ToArray()) if (g.transform.parent == null) g.Kill();
			GameObject.s_All.Clear();
			GameObject.s_Deferred.Clear();
			GameObject.s_AssetDepth = GameObject.s_DeferDepth = 0;
			Component.s_Live.Clear();
			Coroutine.Stop(c => true);
			MonoBehaviour.ClearTimers();
			destroys.Clear();
			Application.Reset();
			Resources.Reset();
			Time.s_Time = Time.s_Real = 0;
			Time.frameCount = 0;
			Time.timeScale = 1f;
			s_Tick = 0;
			HasQuit = false;
			PlayerPrefs.ClearMemory();
		}
	}
}
