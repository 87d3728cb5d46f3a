using UnityEngine;

/// <summary>
/// The picture of the order shop at its shown level.
/// </summary>
public class ExtendShopIconManager : MonoBehaviour
{
	public exSprite m_Icon;

	public void UISet()
	{
		m_Icon.SetSprite(m_Icon.atlas, m_Icon.atlas.GetIndexByName("ExtendShop" + ShopLevelController.GetDummyShopLevel()), false);
	}
}
