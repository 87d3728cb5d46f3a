using System;

/// <summary>
/// An item the order reward bonus covers: id is its ItemList value.
/// </summary>
[Serializable]
public class OrderItemModel
{
	public int id;
}
