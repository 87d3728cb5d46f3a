using UnityEngine;

/// <summary>
/// Base of the shop panels that show an item's icon.
/// </summary>
public class ShopIconHelper : MonoBehaviour
{
	/// <summary>
	/// The option marks over the icon's upper right corner, one under another: options[0] for an item cats
	/// use, [1] for a sound part, [2] for a tile part; the others are hidden.
	/// </summary>
	protected static void ItemIconOptionCheck(exSprite[] options, exSprite icon, ItemList item, ShopIconHelper owner)
	{
		ItemListParam.InnerClass param = GameController.sInstance.m_ItemList.Param[(int)item];
		bool[] shown = { param.InvolvedWithCatFalg, param.SoundDecoPartsFalg, param.TileDecoPartsFlag };
		Vector3 corner = icon.transform.localPosition + new Vector3(icon.width * Mathf.Abs(icon.scale.x), icon.height * icon.scale.y, 0f) / 2f;
		int count = 0;
		for (int i = 0; i < options.Length; i++)
		{
			options[i].gameObject.SetActive(i < shown.Length && shown[i]);
			if (options[i].gameObject.activeSelf)
				options[i].transform.localPosition = corner + new Vector3(0f, -40f * count++, -1f);
		}
	}
}
