// Stand-in for UnityEngine.Animation, AnimationState and AnimationClip: nothing moves; Play prints
// "[anim] <object name> <clip name>" and a clip plays for its length in game time.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public class AnimationClip : Object
	{
		public float length { get; private set; }
		public WrapMode wrapMode { get; set; }

		public AnimationClip(string name, float length) { this.name = name; this.length = length; }

		internal readonly List<AnimationEvent> m_Events = new List<AnimationEvent>();
		public AnimationEvent[] events { get { return m_Events.ToArray(); } }
		public void AddEvent(AnimationEvent evt) { m_Events.Add(evt); }
	}

	// An event of a clip: when the clip passes its time, functionName is sent to the animation's object.
	public class AnimationEvent
	{
		public string functionName;
		public float time;
	}

	public class AnimationState
	{
		readonly Animation m_Owner;
		bool m_Enabled;
		float m_Time, m_Stamp, m_Fired = -1f;
		WrapMode m_Wrap;

		internal AnimationState(Animation owner, AnimationClip clip, string name) { m_Owner = owner; this.clip = clip; this.name = name; speed = 1f; }

		public AnimationClip clip { get; private set; }
		public string name { get; set; }
		public float speed { get; set; }
		public float length { get { return clip.length; } }
		public WrapMode wrapMode
		{
			get { return m_Wrap != WrapMode.Default ? m_Wrap : clip.wrapMode != WrapMode.Default ? clip.wrapMode : m_Owner.wrapMode; }
			set { m_Wrap = value; }
		}

		float RawTime { get { return m_Enabled ? m_Time + (Time.time - m_Stamp) * speed : m_Time; } }

		bool Finished
		{
			get { WrapMode w = wrapMode; return w != WrapMode.Loop && w != WrapMode.PingPong && w != WrapMode.ClampForever && (speed >= 0f ? RawTime >= length : RawTime <= 0f); }
		}

		public float time
		{
			get { return m_Enabled && Finished ? 0f : RawTime; }
			set { m_Time = value; m_Stamp = Time.time; m_Fired = value - 1e-4f; }
		}

		internal void SendEvents(GameObject target)
		{
			// Once a pass has reached the clip's length, no event is sent again, so a looping or
			// ping-pong clip sends its events only in its first pass, unlike Unity, which sends
			// them on every pass.
			if (!m_Enabled || m_Fired >= length) return;
			float t = Mathf.Min(RawTime, length);
			foreach (AnimationEvent e in clip.m_Events)
				if (e.time > m_Fired && e.time <= t) target.SendMessage(e.functionName, SendMessageOptions.DontRequireReceiver);
			m_Fired = t;
		}

		public float normalizedTime { get { return length > 0f ? time / length : 0f; } set { time = value * length; } }

		public bool enabled
		{
			get { return m_Enabled && !Finished; }
			set { m_Time = time; m_Stamp = Time.time; m_Enabled = value; }
		}
	}

	public class Animation : Behaviour, IEnumerable
	{
		public AnimationClip clip;
		public bool playAutomatically = true;
		public WrapMode wrapMode;
		[SerializeField] List<AnimationClip> m_Clips = new List<AnimationClip>();
		[SerializeField] List<string> m_Names = new List<string>();
		Dictionary<string, AnimationState> m_States;

		Dictionary<string, AnimationState> States
		{
			get
			{
				if (m_States != null) return m_States;
				m_States = new Dictionary<string, AnimationState>();
				if (clip != null) m_States[clip.name] = new AnimationState(this, clip, clip.name);
				for (int i = 0; i < m_Clips.Count; i++) m_States[m_Names[i]] = new AnimationState(this, m_Clips[i], m_Names[i]);
				return m_States;
			}
		}

		public AnimationState this[string name] { get { AnimationState s; return States.TryGetValue(name, out s) ? s : null; } }

		public void AddClip(AnimationClip clip, string newName)
		{
			m_Clips.Add(clip);
			m_Names.Add(newName);
			States[newName] = new AnimationState(this, clip, newName);
		}

		public int GetClipCount() { return States.Count; }

		public bool isPlaying { get { foreach (AnimationState s in States.Values) if (s.enabled) return true; return false; } }

		public bool IsPlaying(string name) { AnimationState s = this[name]; return s != null && s.enabled; }

		public bool Play() { return clip != null && Play(clip.name); }

		public bool Play(string animation)
		{
			AnimationState s = this[animation];
			if (s == null)
			{
				Debug.LogError("The animation state " + animation + " could not be played because it couldn't be found!");
				return false;
			}
			Stop();
			s.time = 0f;
			s.enabled = true;
			Console.Out.WriteLine("[anim] " + gameObject.name + " " + animation);
			return true;
		}

		/// <summary>
		/// fadeLength is ignored and the clip starts at once as with Play, where Unity blends it in
		/// over fadeLength seconds.
		/// </summary>
		public void CrossFade(string animation, float fadeLength = 0.3f) { Play(animation); }

		public void Stop() { foreach (AnimationState s in States.Values) Stop(s); }

		public void Stop(string name) { AnimationState s = this[name]; if (s != null) Stop(s); }

		static void Stop(AnimationState s) { s.enabled = false; s.time = 0f; }

		void Update() { foreach (AnimationState s in States.Values) s.SendEvents(gameObject); }

		public IEnumerator GetEnumerator() { return States.Values.GetEnumerator(); }
	}
}
