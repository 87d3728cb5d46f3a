// Stand-in for UnityEngine.AudioClip, AudioSource and AudioListener: nothing is heard; Play prints
// "[audio] <clip name>" and a clip plays for its length in game time.
using System;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length { get; private set; }
		public int frequency { get { return 44100; } }
		public int channels { get { return 2; } }
		public int samples { get { return (int)(length * frequency); } }

		public static AudioClip Create(string name, float length) { return new AudioClip { name = name, length = length }; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		public bool mute;
		public bool playOnAwake = true;
		bool m_Playing;
		float m_Start, m_End;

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
			Console.Out.WriteLine("[audio] " + clip.name);
			Begin(clip, 0f);
		}

		public void PlayOneShot(AudioClip c, float volumeScale = 1f)
		{
			if (c == null) return;
			Console.Out.WriteLine("[audio] " + c.name);
			if (!isPlaying) Begin(c, 0f);
		}

		public void Stop() { m_Playing = false; }
		public void Pause() { m_Playing = false; }
	}

	public class AudioListener : Behaviour
	{
		public static float volume { get; set; } = 1f;
		public static bool pause { get; set; }
	}
}
