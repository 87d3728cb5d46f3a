public class Tutorial_FishingOrderComplete
{
	public static void OnFinishFishingOrder()
	{
	}
}
