using UnityEngine;

public class FishingController : MonoBehaviour
{
	public static FishingController sInstance;

	private static int sLevel;
	private static int sFishingOrderLimit = 1;
	private bool m_Extended;

	private void Awake()
	{
		sInstance = this;
	}

	public class RodParam
	{
		// The sprite of the broken rod.
		public string BreakImageKey;
	}

	/// <summary>
	/// A rod's sprite is "Item" and its four-digit id; the broken one adds "_Break".
	/// </summary>
	public static RodParam GetRodParam(ItemList rod)
	{
		return new RodParam { BreakImageKey = string.Format("Item{0:D4}_Break", GameController.GetItemParam(rod).ObjectId) };
	}

	public static int GetLevel()
	{
		return sLevel;
	}

	public static int GetFishingOrderLimit()
	{
		return sFishingOrderLimit;
	}

	public bool HasExtended()
	{
		return m_Extended;
	}
}
