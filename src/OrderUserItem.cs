using UnityEngine;

/// <summary>
/// An order item slot of the order dialog: it shows how many of the item the player has; a tap hands over what the order
/// asks for, or opens the caution when the player has too few.
/// </summary>
public class OrderUserItem : MonoBehaviour
{
	public ItemList m_Item = ItemList.NONE;
	public TextMeshHelper m_CountText;

	private int m_NeedCount;
	private int m_OrderNum;

	public static ItemList GetBait(ItemList fish)
	{
		return GameController.GetItemParam(fish).Bait;
	}

	public void SetItemParam(ItemList item, int needCount, int orderNum)
	{
		m_Item = item;
		m_NeedCount = needCount;
		m_OrderNum = orderNum;
		m_CountText.SetText(PlayerController.GetItemCount(item).ToString());
	}

	public void ResetItemParam()
	{
		m_Item = ItemList.NONE;
	}

	/// <summary>The items the player lacks, bought with rubies, then handed over.</summary>
	public void BuyShortage()
	{
		PlayerController.AddItemCount(m_Item, m_NeedCount - PlayerController.GetItemCount(m_Item));
		ButtonReleased(null);
	}

	public void ButtonReleased(ButtonManager iButton)
	{
		if (PlayerController.GetItemCount(m_Item) < m_NeedCount)
		{
			UIController.OpenCautionDialog(m_Item, m_NeedCount);
			return;
		}
		ShopOrderManager.sInstance.AddItem(m_OrderNum, m_Item, m_NeedCount);
		foreach (OrderUserItem slot in ShopOrderDialog.sInstance.m_ShopItemCount)
			slot.m_CountText.SetText(PlayerController.GetItemCount(slot.m_Item).ToString());
	}
}
