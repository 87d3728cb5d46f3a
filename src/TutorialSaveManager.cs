/// <summary>
/// A static class with one method, SetShopOpenData, which takes no arguments.
/// </summary>
public static class TutorialSaveManager
{
	public static void SetShopOpenData()
	{
	}
}
