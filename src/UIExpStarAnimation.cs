using UnityEngine;

/// <summary>
/// The experience star that flies from a cat to the experience gauge; when it arrives an order's points count for the
/// shop level shown.
/// </summary>
public class UIExpStarAnimation : MonoBehaviour
{
	public int m_AddExpPoint;
	public bool m_OrderFlag;
	public int m_OrderId;
	public float m_FlyTime = 1f;

	private float m_Timer;
	private Vector3 m_StartPos;

	private void Start()
	{
		m_StartPos = transform.localPosition;
	}

	private void Update()
	{
		m_Timer += Time.deltaTime;
		transform.localPosition = Vector3.Lerp(m_StartPos, Vector3.zero, m_Timer / m_FlyTime);
		if (m_Timer >= m_FlyTime)
		{
			if (m_OrderFlag)
			{
				ShopLevelController.AddDummyShopExperience(m_AddExpPoint);
			}
			Destroy(gameObject);
		}
	}
}
