public class Tutorial_FishingLostBait
{
	public static void OnCloseCaution()
	{
	}
}
