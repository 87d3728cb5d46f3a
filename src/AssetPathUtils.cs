/// <summary>
/// Paths under Resources, joined with '/' on every platform.
/// </summary>
public static class AssetPathUtils
{
	public static string CombinePaths(string first, string second)
	{
		return first.TrimEnd('/') + "/" + second.TrimStart('/');
	}
}
