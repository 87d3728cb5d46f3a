using UnityEngine;

/// <summary>
/// The order shop building on the field: open or closed, and its clerk cats.
/// </summary>
public class OrderShopPositionManager : MonoBehaviour
{
	public static OrderShopPositionManager sInstance;
	public GameObject m_OpenShop;
	public GameObject m_ClosedShop;
	public exSpriteAnimation[] m_ShopCats;

	private void Awake()
	{
		sInstance = this;
	}

	/// <summary>
	/// Shows the shop open or closed, as it is (at the load, or once its opening is over).
	/// </summary>
	public void SetShop(bool initialize)
	{
		bool opened = ShopLevelController.IsOpened();
		m_OpenShop.SetActive(opened);
		m_ClosedShop.SetActive(!opened);
	}

	public void GladShopCat()
	{
		foreach (exSpriteAnimation cat in m_ShopCats)
		{
			cat.Play("glad");
		}
	}
}
