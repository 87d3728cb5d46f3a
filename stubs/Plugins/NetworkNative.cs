// Stands in for the native network calls into the device, here the machine the game runs on.
using UnityEngine;

public static class NetworkNative
{
	/// <summary>The app's version code: each part of Application.version as two digits ("1.0" gives 100).</summary>
	public static int getNativeVersionCode()
	{
		int code = 0;
		foreach (string part in Application.version.Split('.'))
			code = code * 100 + int.Parse(part);
		return code;
	}
}
