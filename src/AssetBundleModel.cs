/*
 * A serializable record that pairs an asset bundle name with an integer version.
 */
using System;

[Serializable]
public class AssetBundleModel
{
	public string name;
	public int version;
}
