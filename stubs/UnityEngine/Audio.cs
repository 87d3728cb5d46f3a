// Stand-in for UnityEngine.AudioClip, AudioSource and AudioListener: nothing is heard; Play prints
// "[audio] <clip name>" (with the volume when not 1 and "(muted)" when muted), so does a change of volume or
// mute while playing; a clip plays for its length in game time.
using System;
using System.Globalization;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length { get; private set; }
		/// <summary>
		/// Fixed values: a real Unity clip reports its own sample rate and channel count.
		/// </summary>
		public int frequency { get { return 44100; } }
		public int channels { get { return 2; } }
		public int samples { get { return (int)(length * frequency); } }

		public static AudioClip Create(string name, float length) { return new AudioClip { name = name, length = length }; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		[SerializeField] float m_Volume = 1f;
		[SerializeField] bool m_Mute;
		public float pitch = 1f;
		public bool loop;
		public bool playOnAwake = true;
		bool m_Playing;
		float m_Start, m_End;

		public float volume { get { return m_Volume; } set { if (m_Volume != value) { m_Volume = value; Changed(); } } }
		public bool mute { get { return m_Mute; } set { if (m_Mute != value) { m_Mute = value; Changed(); } } }

		void Changed() { if (isPlaying && clip != null) Print(clip); }

		void Print(AudioClip c)
		{
			Console.Out.WriteLine("[audio] " + c.name + (m_Volume != 1f ? " volume " + m_Volume.ToString(CultureInfo.InvariantCulture) : "") + (m_Mute ? " (muted)" : ""));
		}

		public bool isPlaying { get { return m_Playing && (loop || Time.time < m_End); } }

		public float time
		{
			get { return isPlaying && clip != null && clip.length > 0f ? Mathf.Repeat((Time.time - m_Start) * Mathf.Abs(pitch), clip.length) : 0f; }
			set { if (isPlaying) Begin(clip, value); }
		}

		void Begin(AudioClip c, float offset)
		{
			float p = Mathf.Abs(pitch) > 0f ? Mathf.Abs(pitch) : 1f;
			m_Playing = true;
			m_Start = Time.time - offset / p;
			m_End = m_Start + c.length / p;
		}

		public void Play()
		{
			if (clip == null) return;
			Print(clip);
			Begin(clip, 0f);
		}

		/// <summary>
		/// The volumeScale argument is ignored here; Unity scales the shot's loudness by it.
		/// </summary>
		public void PlayOneShot(AudioClip c, float volumeScale = 1f)
		{
			if (c == null) return;
			Print(c);
			if (!isPlaying) Begin(c, 0f);
		}

		public void Stop() { m_Playing = false; }
		/// <summary>
		/// Pause here acts as Stop, so time then reads 0; a paused Unity source keeps its position.
		/// </summary>
		public void Pause() { m_Playing = false; }
	}

	public class AudioListener : Behaviour
	{
		public static float volume { get; set; } = 1f;
		public static bool pause { get; set; }
	}
}
