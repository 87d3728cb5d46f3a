public static class ItemUtility
{
	/// <summary>
	/// An event item (one with an EventId) goes to that event's currency; any other item is counted.
	/// </summary>
	public static void AddItem(ItemList item, int count)
	{
		ItemListParam.InnerClass param = System.Array.Find(GameController.sInstance.m_ItemList.Param, row => row != null && row.ObjectName == item);
		if (param != null && param.EventId > 0)
			EventController.AddEventCurrency(param.EventId, count);
		else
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
