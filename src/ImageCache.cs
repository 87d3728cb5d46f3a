/*
 * Keeps downloaded images as files under the temporary cache folder, placed by each URL's path,
 * and checks for, names and writes those files.
 */
using System;
using System.IO;
using UnityEngine;

public static class ImageCache
{
	public static string CACHE_PATH
	{
		get { return Application.temporaryCachePath; }
	}

	static string CachePath(string url)
	{
		return CACHE_PATH + "/images" + new Uri(url).AbsolutePath;
	}

	public static bool URLisCached(string url)
	{
		return File.Exists(CachePath(url));
	}

	public static string URLToFileUrl(string url)
	{
		return "file://" + CachePath(url);
	}

	public static void writeCache(string url, byte[] data, Action onWritten)
	{
		string path = CachePath(url);
		Directory.CreateDirectory(Path.GetDirectoryName(path));
		File.WriteAllBytes(path, data);
	}
}
