/// <summary>
/// The flower bed settings: IsEnable when the server's settings apply.
/// </summary>
public class FlowerBedSettingsModel
{
	public static bool IsEnable = false;
}
