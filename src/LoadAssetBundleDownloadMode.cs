// ALL reads cached bundles from the file cache too.
public enum LoadAssetBundleDownloadMode
{
	ALL,
}
