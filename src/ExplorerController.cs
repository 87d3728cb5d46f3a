using UnityEngine;

/// <summary>
/// The explorer: open to the player once its function is unlocked.
/// </summary>
public class ExplorerController : MonoBehaviour
{
	public static ExplorerController sInstance;

	public bool m_Unlocked;

	void Awake()
	{
		sInstance = this;
	}

	public void OnFunctionInfoLoaded()
	{
		m_Unlocked = FunctionController.I.IsFunctionUnlocked(FunctionType.EXPLORER);
	}

	public void OnFriendFunctionInfoLoaded()
	{
		OnFunctionInfoLoaded();
	}
}
