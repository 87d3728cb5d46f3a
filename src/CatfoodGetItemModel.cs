using System;

/// <summary>
/// The server's answer for a cat-food can: the item (its ItemList value) and how many.
/// </summary>
[Serializable]
public class CatfoodGetItemModel
{
	public int itemId;
	public int count;

	public ItemList GetItemType()
	{
		return (ItemList)itemId;
	}
}
