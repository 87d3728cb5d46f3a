using System;
using System.Collections.Generic;

/// <summary>
/// Parameters the server sends: here the lottery of the presents a fishing order cat brings.
/// </summary>
[Serializable]
public class ServerParameterModel
{
	public List<LotItem> LotItemList;
	public float LotRate_1;
	public float LotRate_2;

	[Serializable]
	public class LotItem
	{
		public int itemId;
		public float rate;
		public int count;
	}

	public static List<LotItem> GetDefaultItemList()
	{
		return new List<LotItem>
		{
			new LotItem { itemId = (int)ItemList.AX, rate = 1f, count = 1 },
			new LotItem { itemId = (int)ItemList.PICKAX, rate = 1f, count = 1 }
		};
	}
}
