public static class FlowerBedSettings
{
	public static int FLOWERBED_UNLOCK_LV = 20;
}
