public class Tutorial_FishingRepairRod
{
	public static void OnCloseCaution()
	{
	}
}
