using System.Collections.Generic;

public class FlowerBedSettingsUtil
{
	public static readonly FlowerBedSettingsUtil I = new FlowerBedSettingsUtil();

	public List<ItemList> FlowerSeedList = new List<ItemList>();

	/// <summary>
	/// One seed of the seed list, drawn at random, for an order cat to bring.
	/// </summary>
	public Pair<ItemList, int> LotOrderSeed()
	{
		return new Pair<ItemList, int>(FlowerSeedList[UnityEngine.Random.Range(0, FlowerSeedList.Count)], 1);
	}
}
