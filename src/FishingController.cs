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
