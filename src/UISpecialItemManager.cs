using UnityEngine;

/// <summary>
/// A present handed over with a cleared order, shown in the order dialog; m_MoneyCount is money it still owes the shown money.
/// </summary>
public class UISpecialItemManager : MonoBehaviour
{
	public ItemIconSprite m_Icon;
	public TextMeshHelper m_CountText;
	public int m_MoneyCount;
	public bool m_AddDummyMoneyFlag;

	public void SetItem(ItemList item, int count, int index)
	{
		m_Icon.SetSprite(item);
		m_CountText.SetText(count.ToString());
		transform.localPosition += new Vector3(index * 120f, 0f, 0f);
	}
}
