public static class ItemUtility
{
	public static void AddItem(ItemList item, int count)
	{
		PlayerController.AddItemCount(item, count);
	}

	/// <summary>
	/// The item whose table row is id, or NONE when there is none.
	/// </summary>
	public static ItemList GetItemListById(int id)
	{
		ItemListParam.InnerClass[] param = GameController.sInstance.m_ItemList.Param;
		return (id >= 0 && id < param.Length && param[id] != null) ? param[id].ObjectName : ItemList.NONE;
	}
}
