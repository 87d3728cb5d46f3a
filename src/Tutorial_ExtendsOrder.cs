public class Tutorial_ExtendsOrder
{
	public static void SetOrder(OrderShopCatManager cat)
	{
	}
}
