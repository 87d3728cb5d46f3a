/*
 * Holds the order table and tells whether an order asks for an item of a given shop type, such as
 * fish or flowers. HasShopType takes the order's row by index, then looks up each of its six
 * ordered items by name in the item table.
 */
using System;

/// <summary>
/// The order table: row N is the order with OrderId N.
/// </summary>
public class OrderList : DataClassBase
{
	public InnerClass[] Param = new InnerClass[0];

	[Serializable]
	public class InnerClass
	{
		public int OrderId;
		public int Difficulty;
		public int OrderMinLevel;
		public int OrderMaxLevel;
		public int OrderFishMinLevel;
		public int OrderFishMaxLevel;
		public int OrderFlowerBedMinLevel;
		public int OrderFlowerBedMaxLevel;
		public ItemList Order_0 = ItemList.NONE;
		public ItemList Order_1 = ItemList.NONE;
		public ItemList Order_2 = ItemList.NONE;
		public ItemList Order_3 = ItemList.NONE;
		public ItemList Order_4 = ItemList.NONE;
		public ItemList Order_5 = ItemList.NONE;
		public int OrderCount_0;
		public int OrderCount_1;
		public int OrderCount_2;
		public int OrderCount_3;
		public int Money;
		public int ExperiencePoint;
	}

	public bool IsFishingOrder(int orderId)
	{
		return HasShopType(orderId, ShopType.FISH);
	}

	public bool IsFlowerBedOrder(int orderId)
	{
		return HasShopType(orderId, ShopType.FLOWER);
	}

	private bool HasShopType(int orderId, ShopType type)
	{
		// An orderId outside Param throws IndexOutOfRangeException.
		InnerClass order = Param[orderId];
		// Only the six item slots are checked, and their counts play no part; the first match
		// returns true.
		foreach (ItemList item in new ItemList[] { order.Order_0, order.Order_1, order.Order_2, order.Order_3, order.Order_4, order.Order_5 })
		{
			ItemListParam.InnerClass row;
			if (GameController.TryGetItemByName(item.ToString(), out row) && row.ShopType == type)
			{
				return true;
			}
		}
		return false;
	}
}
