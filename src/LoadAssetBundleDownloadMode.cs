// ALL reads cached bundles from the file cache too; SERVER_ONLY leaves them out and fetches only the missing ones.
public enum LoadAssetBundleDownloadMode
{
	ALL,
	SERVER_ONLY,
}
