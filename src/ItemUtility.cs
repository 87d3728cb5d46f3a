public static class ItemUtility
{
	public static void AddItem(ItemList item, int count)
	{
		PlayerController.AddItemCount(item, count);
	}

	/// <summary>
	/// The item whose ObjectId is id, or NONE when there is none.
	/// </summary>
	public static ItemList GetItemListById(int id)
	{
		ItemListParam.InnerClass param = System.Array.Find(GameController.sInstance.m_ItemList.Param, row => row != null && row.ObjectId == id);
		return param != null ? param.ObjectName : ItemList.NONE;
	}
}
