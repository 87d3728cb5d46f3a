using UnityEngine;

/// <summary>
/// The panel of a processing facility: the item it is set to make.
/// </summary>
public class ProcessingFacilityUI2 : MonoBehaviour
{
	public static ProcessingFacilityUI2 sInstance;

	public ItemList m_TargetItem = ItemList.NONE;

	void Awake()
	{
		sInstance = this;
	}
}
