using UnityEngine;

/// <summary>
/// The fishing place: the fishing event's signboard and the event the player's score counts for.
/// </summary>
public class FishingController : MonoBehaviour
{
	public static FishingController sInstance;

	public Transform m_SignBoard;

	private static int sEventNumber;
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

	/// <summary>
	/// A new fishing event starts its score from zero.
	/// </summary>
	public static void CheckFishingEventNumber(int version)
	{
		if (sEventNumber != version)
		{
			sEventNumber = version;
			EventController.Fishing_Event_Score = 0;
		}
	}

	public static Transform GetSignBoard()
	{
		return sInstance != null ? sInstance.m_SignBoard : null;
	}

	/// <summary>
	/// Moves the game camera over the signboard.
	/// </summary>
	public static void EventMoveCamera()
	{
		Transform camera = Camera.main.transform;
		Vector3 sign = GetSignBoard().position;
		camera.position = new Vector3(sign.x, sign.y, camera.position.z);
	}
}
