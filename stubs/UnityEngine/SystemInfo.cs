// Stand-in for UnityEngine.SystemInfo: a fixed device whose identifier can be set.
namespace UnityEngine
{
	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier { get; set; } = "0f1e2d3c4b5a69788796a5b4c3d2e1f0";
		public static string deviceModel { get { return "StandIn Phone"; } }
		public static string operatingSystem { get { return "Android OS 4.4.2 / API-19"; } }
	}
}
