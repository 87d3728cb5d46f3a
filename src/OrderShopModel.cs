using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The order shop as saved: its level and experience and the cats in line.
/// </summary>
[Serializable]
public class OrderShopModel
{
	public int MaxShopLevel;
	public bool Opened;
	public int TotalExperience;
	public Dictionary<string, int> YetCountItems = new Dictionary<string, int>();
	public List<VisitorData> Visitors = new List<VisitorData>();

	[Serializable]
	public class SpecialPresent
	{
		public int ItemId;
		public int ItemCount;
		public bool HideIcon;
	}

	[Serializable]
	public class VisitorData
	{
		public int OrderId;
		public float x;
		public float y;
		public float z;
		public Color CatColor;
		public List<string> OptionList;
		public Color FlowerColor;
		public List<SpecialPresent> SpecialItems;
	}
}
