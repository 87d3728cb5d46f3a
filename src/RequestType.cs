/// <summary>
/// Kinds of request: general, image or asset bundle.
/// </summary>
public enum RequestType
{
	GENERAL,
	IMAGE,
	ASSETBUNDLE,
}
