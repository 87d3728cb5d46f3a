using UnityEngine;

/// <summary>
/// The money counter of the order dialog: once an order is cleared the coins land and the shown money catches up.
/// </summary>
public class OrderAddMoney : MonoBehaviour
{
	public static OrderAddMoney sInstance;
	public bool m_AlreadyAddMoneyFlag;

	private Vector3 m_DefaultPos;

	private void Awake()
	{
		sInstance = this;
		m_DefaultPos = transform.localPosition;
	}

	private void Update()
	{
		if (ShopOrderDialog.sInstance != null && ShopOrderDialog.sInstance.m_ClearDelayFlag)
		{
			AddMoneyCounter();
		}
	}

	public void AddMoneyCounter()
	{
		if (m_AlreadyAddMoneyFlag)
		{
			return;
		}
		m_AlreadyAddMoneyFlag = true;
		PlayerController.AddDummyMoney(PlayerController.GetMoney() - PlayerController.GetDummyMoney(), false);
	}

	public void ResetMoneyCounterPos()
	{
		transform.localPosition = m_DefaultPos;
	}

	public void ResetAnimation()
	{
		if (animation != null)
		{
			animation.Stop();
		}
	}
}
