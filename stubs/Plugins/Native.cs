// Stands in for the native calls into the device, here the machine the game runs on: files are its files, and no
// install referrer is there to pass on.
using System.IO;
using UnityEngine;

public static class Native
{
	public static bool CheckReferrerSendToAppBrowser()
	{
		return false;
	}

	/// <summary>The page view the analytics service would count, printed.</summary>
	public static void TrackPageView(string page)
	{
		Debug.Log("[track] " + page);
	}

	public static bool FileExists(string path)
	{
		return File.Exists(path);
	}
}
