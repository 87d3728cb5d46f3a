/*
 * Keeps the last awakened instance in sInstance; both load callbacks do nothing.
 */
using UnityEngine;

/// <summary>
/// The explorer.
/// </summary>
public class ExplorerController : MonoBehaviour
{
	public static ExplorerController sInstance;

	void Awake()
	{
		sInstance = this;
	}

	public void OnFunctionInfoLoaded()
	{
	}

	public void OnFriendFunctionInfoLoaded()
	{
	}
}
