/// <summary>
/// Holds one static flag, m_BuyExtendShop, shared across the game.
/// </summary>
public class ShopDialog
{
	public static bool m_BuyExtendShop;
}
