/*
 * Reply listing sound bundles. IsError is true for every status except "OK", including null.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class UserAssetListModel
{
	public string status;
	public List<AssetBundleModel> downloadSoundList = new List<AssetBundleModel>();

	public bool IsError()
	{
		return status != "OK";
	}
}
