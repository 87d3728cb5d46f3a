/*
 * Wraps a reference-counted cache entry so that each holder counts as one reference while it
 * lives. Construction retains the entry, and Dispose or the finalizer releases it once. Every
 * lookup is forwarded to the entry.
 */
using UnityEngine;
using System;
using Object = UnityEngine.Object;

[Serializable]
public class ResourceHolder : IDisposable 
{
	bool disposed = false;
	[SerializeField]ResourceManager.ReferenceCountingAsset managed_asset;

	public ResourceHolder(ResourceManager.ReferenceCountingAsset managedasset)
	{
		managed_asset = managedasset;
		managed_asset.Retain();
	}
	~ResourceHolder()
	{
		Dispose();
	}

	public Object Resource {
		get {
			return managed_asset.GetMainAsset();
		}
	}

	public Object GetAssetByName(string path) {
		return managed_asset.GetAssetByName(path);
	}

	/// <summary>
	/// The flag turns repeat calls into no-ops, so one holder never releases twice; after disposal
	/// managed_asset is null.
	/// </summary>
	public void Dispose()
	{
		if(!disposed) {
			managed_asset.Release();
			managed_asset = null;
		}
		disposed = true;
	}

	public bool Contains(string path) {
		return managed_asset.Contains(path);
	}

	public Object Load(string path) {
		return managed_asset.Load(path);
	}

	public void Unload() {
		managed_asset.Unload();
	}
}
