// Stands in for UnityEngine.Time: game time advances a fixed 1/30 s a frame, so runs are repeatable.
namespace UnityEngine
{
	public static class Time
	{
		internal const float Step = 1f / 30f;
		internal static double s_Time, s_Real;

		public static float time { get { return (float)s_Time; } }
		public static float deltaTime { get { return Step * timeScale; } }
		public static float unscaledDeltaTime { get { return Step; } }
		public static float realtimeSinceStartup { get { return (float)s_Real; } }
		public static int frameCount { get; internal set; }
		public static float timeScale { get; set; } = 1f;
		public static float fixedDeltaTime { get; set; } = 0.02f;
	}
}
