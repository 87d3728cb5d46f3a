/// <summary>
/// Explorer tuning as static writable fields: its unlock level and order scoop rate.
/// </summary>
public static class ExplorerParameterSettings
{
	public static int EXPLORER_UNLOCK_LV = 25;
	public static float ORDER_SCOOP_RATE = 0.05f;
}
