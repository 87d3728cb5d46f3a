using System;

/// <summary>
/// The item table: row N is the item (ItemList)N; rows no item uses are null.
/// </summary>
public class ItemListParam : DataClassBase
{
	public InnerClass[] Param = new InnerClass[0];

	[Serializable]
	public class InnerClass
	{
		public ItemList ObjectName = ItemList.NONE;
		public ShopType ShopType;
		public FunctionType FunctionType;
		public int EventId;
		public int ShopExperiencePoint;
		public int UnlockLevel;
		public int CoinPrice;
		public int RubyPrice;

		public bool IsUnlocked()
		{
			return PlayerController.GetLevel() >= UnlockLevel;
		}
	}
}
