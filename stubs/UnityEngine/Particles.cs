// Stand-in for UnityEngine.ParticleSystem and ParticleEmitter: they hold their state; nothing is drawn.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		public bool loop = true;
		public float duration = 5f;
		public bool enableEmission = true;
		public Color startColor = Color.white;
		bool m_Playing;
		float m_Start;

		public bool isPlaying { get { return m_Playing && (loop || Time.time - m_Start < duration); } }

		public void Play() { m_Playing = true; m_Start = Time.time; }
		public void Stop() { m_Playing = false; }
		public void Clear() { }
	}

	public class ParticleEmitter : Component
	{
		public bool emit = true;
	}
}
