using System;

/// <summary>
/// Chances and counts of the presents an order cat brings, one row per item, each list indexed by shop level.
/// </summary>
public class SpecialPresentRateParam : DataClassBase
{
	public InnerClass[] Param = new InnerClass[0];

	[Serializable]
	public class InnerClass
	{
		public ItemList ItemName = ItemList.NONE;
		public float[] RateList = new float[0];
		public int[] MinCountList = new int[0];
		public int[] MaxCountList = new int[0];
	}
}
