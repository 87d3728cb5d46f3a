using System.Collections.Generic;

public class FlowerBedSettingsUtil
{
	public static readonly FlowerBedSettingsUtil I = new FlowerBedSettingsUtil();

	public List<ItemList> FlowerSeedList = new List<ItemList>();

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
}
