using UnityEngine;

/// <summary>
/// The shop's rank title in the shop level dialog.
/// </summary>
public class RankObjectManager : MonoBehaviour
{
	public TextMeshHelper m_TitleText;

	public void RankObjectUISet()
	{
		m_TitleText.SetTextByKeyString(ShopLevelController.GetRankTitleKeyString(), true);
	}
}
