using UnityEngine;

/// <summary>
/// An item's icon: the sprite "Item" and the item's four-digit number in the sprite's atlas.
/// </summary>
public class ItemIconSprite : MonoBehaviour
{
	public void SetSprite(ItemList item, Vector2? size = null)
	{
		SetImage("Item" + ((int)item).ToString("0000"), size);
	}

	public void SetImage(string name, Vector2? size = null)
	{
		exSprite sprite = GetComponent<exSprite>();
		sprite.SetSprite(sprite.atlas, sprite.atlas.GetIndexByName(name), false);
		if (size != null)
		{
			SetScale(size.Value);
		}
	}

	public void SetScale(Vector2 size)
	{
		exSprite sprite = GetComponent<exSprite>();
		sprite.width = size.x;
		sprite.height = size.y;
	}
}
