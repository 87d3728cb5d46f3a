/*!
 @brief 注文のチュートリアル: 注文画面に出したネコの注文を渡したら終了
 */
public class Tutorial_ExtendsOrder : TutorialBase
{
	// 注文画面に出ているネコ
	private static OrderShopCatManager orderCat;

	/// <summary>
	/// The cat is static, so every instance of this tutorial shares it.
	/// </summary>
	public static void SetOrder(OrderShopCatManager cat)
	{
		orderCat = cat;
	}

	public override void OnClearOrder(OrderShopCatManager cat)
	{
		// Clearing any other cat's order leaves the tutorial running.
		if (cat == orderCat)
		{
			line.End(this);
		}
	}
}
