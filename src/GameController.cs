using UnityEngine;

/// <summary>
/// Runs the game scene.
/// </summary>
public class GameController : MonoBehaviour
{
	public static GameController sInstance;

	// Whether the log-in bonus is shown at once; the boot asks for it not to be.
	public static bool sLogInBonusOpen;

	void Awake()
	{
		sInstance = this;
	}

	public static void OpenLogInBonus(bool open)
	{
		sLogInBonusOpen = open;
	}
}
