using UnityEngine;

/// <summary>
/// The tutorial steps: the order shop passes its events on to the running step.
/// </summary>
public class TutorialController : MonoBehaviour
{
	public static TutorialController sInstance;

	public static bool IsTutorialEnd(string name)
	{
		return false;
	}

	public static bool PlayingOrderTutorial()
	{
		return false;
	}

	public static void OnPreOpenPlayerShop()
	{
	}

	public static void OnOpenPlayerShop()
	{
	}

	public static void OnOrderShopFinishOpen(OrderShopCatManager cat)
	{
	}

	public static void OnCloseShopOrderDialog()
	{
	}

	public static void OnClearOrder(OrderShopCatManager cat)
	{
	}

	public static void OnCancelOrder(OrderShopCatManager cat)
	{
	}

	public static void CatByebye()
	{
	}

	public static void OnLevelUp()
	{
	}

	public void SetMoveCamera(Vector3 position, float size)
	{
	}
}
