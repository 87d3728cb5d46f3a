// Stands in for Unity's coroutine types: YieldInstruction, WaitForSeconds (game time), WaitForEndOfFrame,
// Coroutine and AsyncOperation, and the stepping of running coroutines.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	// Done at once unless its maker says otherwise (a scene load waits for its frame).
	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; } = true;
		public float progress { get; internal set; } = 1f;
		public bool allowSceneActivation { get; set; } = true;
		public int priority { get; set; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal static readonly List<Coroutine> s_All = new List<Coroutine>();
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string method;
		object m_Wait;
		double m_Until;
		int m_Frame, m_Tick;
		bool m_Done;
		Coroutine m_Waiter;

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string method)
		{
			if (owner.go.asset || !owner.go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { owner = owner, routine = routine, method = method };
			s_All.Add(c);
			c.Next();
			return c;
		}

		internal static void Stop(Predicate<Coroutine> match)
		{
			foreach (Coroutine c in s_All.FindAll(match)) c.m_Done = true;
			s_All.RemoveAll(match);
		}

		void Next()
		{
			bool more;
			try { more = routine.MoveNext(); }
			catch (Exception e) { Debug.LogException(e); more = false; }
			if (m_Done) return;
			if (!more)
			{
				m_Done = true;
				s_All.Remove(this);
				if (m_Waiter != null && !m_Waiter.m_Done && m_Waiter.m_Wait == this) m_Waiter.Next();
				return;
			}
			object y = routine.Current;
			m_Frame = Time.frameCount;
			m_Tick = PlayerLoop.s_Tick;
			if (y is IEnumerator) y = owner.StartCoroutine((IEnumerator)y);
			if (y is WaitForSeconds) m_Until = Time.s_Time + ((WaitForSeconds)y).seconds;
			Coroutine c = y as Coroutine;
			if (c != null) { if (c.m_Done) y = null; else c.m_Waiter = this; }
			m_Wait = y;
		}

		// Resumes every coroutine whose wait is over: in the update phase, or in the end-of-frame phase.
		internal static void Resume(bool endOfFrame)
		{
			foreach (Coroutine c in s_All.ToArray()) if (c.Ready(endOfFrame)) c.Next();
		}

		bool Ready(bool endOfFrame)
		{
			if (m_Done || m_Tick >= PlayerLoop.s_Tick) return false;
			if (m_Wait is WaitForEndOfFrame) return endOfFrame;
			if (endOfFrame || m_Wait is Coroutine || m_Frame >= Time.frameCount) return false;
			if (m_Wait is WaitForSeconds) return Time.s_Time >= m_Until - 1e-6;
			if (m_Wait is AsyncOperation) return ((AsyncOperation)m_Wait).isDone;
			return !(m_Wait is WWW) || ((WWW)m_Wait).isDone;
		}
	}
}
