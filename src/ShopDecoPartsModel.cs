using System;

/// <summary>
/// A decoration on sale: id is its ItemList value; isSeason puts it in the season shop.
/// </summary>
[Serializable]
public class ShopDecoPartsModel
{
	public int id;
	public bool isSeason;
}
