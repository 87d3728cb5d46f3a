using System.Collections.Generic;

/// <summary>
/// The flowers of the flower bed: each flower's variety and the seed it grows from.
/// </summary>
public class FlowerBedSettingsBase
{
	public class FlowerMaterial
	{
		public ItemList Variety;
		public ItemList Seed;
	}

	public static readonly Dictionary<ItemList, FlowerMaterial> FLOWER_MATERIAL = new Dictionary<ItemList, FlowerMaterial>
	{
		{ ItemList.TULIPRED, new FlowerMaterial { Variety = ItemList.TULIP, Seed = ItemList.TULIPSEED } }
	};
}
