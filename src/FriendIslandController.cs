using UnityEngine;

/// <summary>
/// Visits to a friend's island: which friend's island the player is on, if any.
/// </summary>
public class FriendIslandController : MonoBehaviour
{
	static string sUserId;

	public static void MoveIsland(string userId, FriendListDetailModel detail)
	{
		sUserId = userId;
	}

	public static bool In()
	{
		return sUserId != null;
	}
}
