using System;
using UnityEngine;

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
		public int ObjectId;
		public ShopType ShopType;
		public FunctionType FunctionType;
		public int EventId;
		public int ShopExperiencePoint;
		public int UnlockLevel;
		public int CoinPrice;
		public int RubyPrice;
		public int EventCurrencyPrice;
		// The processing facility (FacilityList) that makes the item, or -1.
		public int FacilityId = -1;
		public ShopType AnyThingShopType;
		public ItemList Material_0 = ItemList.NONE;
		public ItemList Material_1 = ItemList.NONE;
		public ItemList Material_2 = ItemList.NONE;
		public ItemList Material_3 = ItemList.NONE;
		public int MaterialCount_0;
		public int MaterialCount_1;
		public int MaterialCount_2;
		public int MaterialCount_3;
		// The bait a fish is caught with.
		public ItemList Bait = ItemList.NONE;
		public bool IsSiloItem;
		public bool CopyRight;
		public bool InvolvedWithCatFalg;
		public bool SoundDecoPartsFalg;
		public bool TileDecoPartsFlag;
		// The tint of a colour variation of a decoration.
		public Color VariationColor = Color.white;

		public bool IsUnlocked()
		{
			return PlayerController.GetLevel() >= UnlockLevel;
		}
	}
}
