using System;

/// <summary>
/// The shop level table: row N holds the experience that raises the shop from level N to N+1; the last row is the top level.
/// </summary>
public class ShopLevelParam : DataClassBase
{
	public InnerClass[] Param = new InnerClass[0];

	[Serializable]
	public class InnerClass
	{
		public int NeedExperience;
	}

	public int GetLimitLevel()
	{
		return Param.Length - 1;
	}

	public int GetNeedLevelUpExperience(int level)
	{
		return Param[level].NeedExperience;
	}
}
