using System;
using System.Collections.Generic;
using UnityEngine;

public class FlowerBedSettingsUtil
{
	public static readonly FlowerBedSettingsUtil I = new FlowerBedSettingsUtil();

	const string BUTTERFLY_DAY_KEY = "ButterflyDay";
	const string BUTTERFLY_COUNT_KEY = "ButterflyDayCount";

	public List<ItemList> FlowerSeedList = new List<ItemList> { ItemList.TULIPSEED };

	/// <summary>
	/// The flowers a florist good is made of, by count, from its row of the item table.
	/// </summary>
	public Dictionary<ItemList, int> LoadLotFloristGoods(ItemList goods)
	{
		ItemListParam.InnerClass param = GameController.GetItemParam(goods);
		Dictionary<ItemList, int> flowers = new Dictionary<ItemList, int>();
		ItemList[] materials = { param.Material_0, param.Material_1, param.Material_2, param.Material_3 };
		int[] counts = { param.MaterialCount_0, param.MaterialCount_1, param.MaterialCount_2, param.MaterialCount_3 };
		for (int i = 0; i < materials.Length; i++)
			if (materials[i] != ItemList.NONE)
				flowers[materials[i]] = counts[i];
		return flowers;
	}

	/// <summary>
	/// One seed of the seed list, drawn at random, for an order cat to bring.
	/// </summary>
	public Pair<ItemList, int> LotOrderSeed()
	{
		return new Pair<ItemList, int>(FlowerSeedList[UnityEngine.Random.Range(0, FlowerSeedList.Count)], 1);
	}

	// Butterflies that have come today.
	public int GetButterflyDayCount()
	{
		return PlayerPrefs.GetString(BUTTERFLY_DAY_KEY) == _Today() ? PlayerPrefs.GetInt(BUTTERFLY_COUNT_KEY) : 0;
	}

	public void AddButterflyDayCount()
	{
		PlayerPrefs.SetInt(BUTTERFLY_COUNT_KEY, GetButterflyDayCount() + 1);
		PlayerPrefs.SetString(BUTTERFLY_DAY_KEY, _Today());
	}

	static string _Today()
	{
		return DateTime.Now.ToString("yyyyMMdd");
	}
}
