/// <summary>
/// Flower bed tuning held as static writable fields: unlock levels, the order level range, cat
/// count and rates, and the butterfly counts, time and rate.
/// </summary>
public static class FlowerBedSettings
{
	public static int FLOWERBED_UNLOCK_LV = 20;
	public static int ORDER_UNLOCK_MIN_LEVEL = 30;
	public static int ORDER_UNLOCK_MAX_LEVEL = 999;
	public static int ORDER_MAX_CAT_COUNT = 1;
	public static float ORDER_RATE = 0.5f;
	public static float ORDER_SEED_RATE = 0.1f;
	public static int MAX_BUTTERFLY_COUNT = 2;
	public static float BUTTERFLY_REAPPER_TIME = 60.0f;
	public static int MAX_BUTTERFLY_COUNT_IN_TERM = 10;
	public static int BUTTERFLY_APPER_SEED_COUNT = 3;
	public static float BUTTERFLY_APPER_RATE = 0.1f;
}
