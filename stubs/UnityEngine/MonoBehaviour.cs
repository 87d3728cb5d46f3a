// Stands in for UnityEngine.MonoBehaviour: coroutines, Invoke timers and messages sent by name.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		sealed class Timer { public MonoBehaviour owner; public string name; public double due; public float rate; }
		static readonly List<Timer> s_Timers = new List<Timer>();

		public bool useGUILayout { get; set; } = true;

		public Coroutine StartCoroutine(IEnumerator routine) { return Coroutine.Start(this, routine, null); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = Method(GetType(), methodName, value != null);
			IEnumerator routine = m == null ? null : Call(m, value) as IEnumerator;
			if (routine != null) return Coroutine.Start(this, routine, methodName);
			Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
			return null;
		}

		public void StopCoroutine(string methodName) { Coroutine.Stop(c => c.owner == this && c.method == methodName); }
		public void StopCoroutine(IEnumerator routine) { Coroutine.Stop(c => c.owner == this && c.routine == routine); }
		public void StopCoroutine(Coroutine routine) { Coroutine.Stop(c => c == routine); }
		public void StopAllCoroutines() { Coroutine.Stop(c => c.owner == this); }

		public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, -1f); }

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			s_Timers.Add(new Timer { owner = this, name = methodName, due = Time.s_Time + time, rate = repeatRate });
		}

		public void CancelInvoke() { s_Timers.RemoveAll(t => t.owner == this); }
		public void CancelInvoke(string methodName) { s_Timers.RemoveAll(t => t.owner == this && t.name == methodName); }
		public bool IsInvoking() { return s_Timers.Exists(t => t.owner == this); }
		public bool IsInvoking(string methodName) { return s_Timers.Exists(t => t.owner == this && t.name == methodName); }

		// Each due timer fires at most once a frame.
		internal static void RunTimers()
		{
			foreach (Timer t in s_Timers.ToArray())
			{
				if (t.due > Time.s_Time + 1e-6 || !s_Timers.Contains(t)) continue;
				if (t.rate > 0f) t.due += t.rate; else s_Timers.Remove(t);
				MethodInfo m = Method(t.owner.GetType(), t.name, false);
				if (m != null) t.owner.Call(m, null);
				else Debug.LogError("Trying to Invoke method: " + t.owner.GetType().Name + "." + t.name + " couldn't be called.");
			}
		}

		internal static void ClearTimers() { s_Timers.Clear(); }

		internal bool Message(string name, object value)
		{
			MethodInfo m = Method(GetType(), name, value != null);
			if (m == null) return false;
			IEnumerator routine = Call(m, value) as IEnumerator;
			if (routine != null) StartCoroutine(routine);
			return true;
		}

		public static void print(object message) { Debug.Log(message); }
	}
}
