public static class FlowerBedSettings
{
	public static int FLOWERBED_UNLOCK_LV = 20;
	public static int ORDER_UNLOCK_MIN_LEVEL = 30;
	public static int ORDER_UNLOCK_MAX_LEVEL = 999;
	public static int ORDER_MAX_CAT_COUNT = 1;
	public static float ORDER_RATE = 0.5f;
	public static float ORDER_SEED_RATE = 0.1f;
}
