using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's level, experience, money, rubies and items. The dummy money is the amount shown, which follows the real
/// money as the coins of an order land.
/// </summary>
public static class PlayerController
{
	[Serializable]
	public class SaveData
	{
		public int Level = 1;
		public int Experience;
		public int Money;
		public int Ruby;
		public Dictionary<string, int> Items = new Dictionary<string, int>();
	}

	private static SaveData sData = new SaveData();
	private static int sDummyMoney;

	public static void Load(SaveData data)
	{
		sData = data;
		sDummyMoney = data.Money;
	}

	public static SaveData GetSaveData()
	{
		return sData;
	}

	public static int GetLevel()
	{
		return sData.Level;
	}

	public static int GetExperience()
	{
		return sData.Experience;
	}

	/// <summary>
	/// Experience from an order counts for the player and for the order shop.
	/// </summary>
	public static void AddExperience(int point)
	{
		sData.Experience += point;
		ShopLevelController.AddShopExperience(point);
	}

	public static int GetMoney()
	{
		return sData.Money;
	}

	public static int GetDummyMoney()
	{
		return sDummyMoney;
	}

	public static void AddMoney(int money, bool withDummy)
	{
		sData.Money += money;
		if (withDummy)
			sDummyMoney += money;
	}

	/// <summary>
	/// With limit the shown money never passes the real money.
	/// </summary>
	public static void AddDummyMoney(int money, bool limit)
	{
		sDummyMoney += money;
		if (limit)
		{
			sDummyMoney = Mathf.Min(sDummyMoney, sData.Money);
		}
	}

	public static int GetRuby()
	{
		return sData.Ruby;
	}

	public static void AddRuby(int ruby)
	{
		sData.Ruby += ruby;
	}

	public static int GetItemCount(ItemList item)
	{
		int count;
		return sData.Items.TryGetValue(item.ToString(), out count) ? count : 0;
	}

	/// <summary>
	/// Whether the player keeps the item in the storage box (bought and not placed).
	/// </summary>
	public static bool InBox(ItemList item)
	{
		return GetItemCount(item) > 0;
	}

	// Flower seeds the player holds, of every kind.
	public static int GetSeedCount()
	{
		int count = 0;
		foreach (ItemList seed in FlowerBedSettingsUtil.I.FlowerSeedList)
			count += GetItemCount(seed);
		return count;
	}

	public static void AddItemCount(ItemList item, int count)
	{
		sData.Items[item.ToString()] = GetItemCount(item) + count;
	}
}
