using UnityEngine;

/// <summary>
/// The panel of a processing facility: the item it is set to make, and the rubies' purchase of its missing materials.
/// </summary>
public class ProcessingFacilityUI2 : MonoBehaviour
{
	public static ProcessingFacilityUI2 sInstance;

	public ItemList m_TargetItem = ItemList.NONE;

	void Awake()
	{
		sInstance = this;
	}

	/// <summary>
	/// Rubies paid for the materials the target item's recipe lacks: the player gets what is missing.
	/// </summary>
	public void BuyShortage()
	{
		ItemListParam.InnerClass param = GameController.GetItemParam(m_TargetItem);
		ItemList[] materials = { param.Material_0, param.Material_1, param.Material_2, param.Material_3 };
		int[] counts = { param.MaterialCount_0, param.MaterialCount_1, param.MaterialCount_2, param.MaterialCount_3 };
		for (int i = 0; i < materials.Length; i++)
		{
			if (materials[i] != ItemList.NONE && PlayerController.GetItemCount(materials[i]) < counts[i])
				PlayerController.AddItemCount(materials[i], counts[i] - PlayerController.GetItemCount(materials[i]));
		}
	}
}
