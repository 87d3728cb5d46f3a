using System.IO;

/// <summary>
/// Calls into the device. Here the device is the machine the game runs on: files are its files, and no
/// install referrer is there to pass on.
/// </summary>
public static class Native
{
	public static bool CheckReferrerSendToAppBrowser()
	{
		return false;
	}

	public static bool FileExists(string path)
	{
		return File.Exists(path);
	}
}
