using System;

/// <summary>
/// A campaign-only decoration: id is the item's ObjectId.
/// </summary>
[Serializable]
public class CampaignDecoPartsModel
{
	public int id;
}
